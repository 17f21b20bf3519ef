/*
 * Records one int, bool, float or Vector3 field, found by reflection on a type or object, so its
 * current value can be read back later as an object array. Init resolves the field, checks its
 * type against SupportedTypes and stores its metadata. GetValue uses the FieldInfo cached by Init,
 * so Init must have returned true first. Instance targets are held through a WeakReference, so
 * recording a field does not keep its owner alive.
 */
using System;
using System.Reflection;
using UnityEngine;

public class RegisterValue
{
    /// <summary>
    /// Covers public and non-public, static and instance fields, so private members can be
    /// registered too.
    /// </summary>
    static readonly BindingFlags Flags = BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance | BindingFlags.NonPublic;
    /// <summary>
    /// Entries are compared with the alias built in Init, so they must use spellings such as "int"
    /// rather than "Int32".
    /// </summary>
    public static string[] SupportedTypes = new string[]
    {
        "int",
        "Vector3",
        "bool",
        "float"
    };

    public string typeName;
    public string fieldName;
    public string instanceName;
    public WeakReference instance;
    public bool isMono;
    public float updateInterval;
    public float updateCurrent;
    public bool isStatic;
    public string fieldType;

    FieldInfo fieldInfo;

    public RegisterValue()
    {
    }

    public bool Init(object classObj, Type classType, string fieldName, string instanceName, float updateInterval)
    {
        if (classType == null && classObj == null)
        {
            Debug.LogError("WELVANOEngine: Register with a null class type and a null class instance.");
            return false;
        }

        Type t = classObj == null ? classType : classObj.GetType();
        fieldInfo = t.GetField(fieldName, Flags);
        // Instance fields need an object to read from; static fields accept a null classObj.
        if (fieldInfo == null || (!fieldInfo.IsStatic && classObj == null))
        {
            Debug.LogError("WELVANOEngine: Field not found, or you are trying to register an instance field <"
                + fieldName + "> with a null target for Type <" + classType + ">.");
            fieldInfo = null;
            return false;
        }

        fieldType = fieldInfo.FieldType.Name;
        isStatic = fieldInfo.IsStatic;
        Type actualType = fieldInfo.FieldType;
        // FieldType.Name yields names like Int32 or Single, so primitives are mapped to the
        // SupportedTypes spellings; Vector3's Name already matches.
        string aliasName = actualType == typeof(int) ? "int"
            : actualType == typeof(bool) ? "bool"
            : actualType == typeof(float) ? "float"
            : fieldType;
        bool findType = false;
        foreach (string supportedType in SupportedTypes)
        {
            if (supportedType.Equals(aliasName))
            {
                findType = true;
            }
        }

        if (!findType)
        {
            Debug.LogError("WELVANOEngine: Register an unsupported FieldType <" + fieldType + ">.");
            return false;
        }

        typeName = t.FullName;
        this.fieldName = fieldName;
        // Static fields keep no instance name or reference, so GetValue reads them with a null
        // target.
        this.instanceName = fieldInfo.IsStatic ? null : instanceName;
        instance = fieldInfo.IsStatic ? null : new WeakReference(classObj);
        isMono = fieldInfo.IsStatic ? false : classObj is MonoBehaviour;
        this.updateInterval = updateInterval;
        updateCurrent = 0;

        return true;
    }

    public object[] GetValue()
    {
        // Returns null once an instance target is gone, so callers must handle null.
        // The target is read once, so it cannot be collected between the check and its use.
        object target = fieldInfo.IsStatic ? null : instance.Target;
        if (!fieldInfo.IsStatic)
        {
            if (target == null)
            {
                return null;
            }
        }

        // A Vector3 is flattened into three floats in x, y, z order; other types come back as a
        // one-element array.
        if (fieldInfo.FieldType == typeof(Vector3))
        {
            Vector3 vector = (Vector3)fieldInfo.GetValue(target);
            return new object[]{ vector.x, vector.y, vector.z };
        }

        return new object[] { fieldInfo.GetValue(target) };
    }
}
