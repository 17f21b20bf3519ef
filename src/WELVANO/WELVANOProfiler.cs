using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace WELVANO
{
    /// <summary>
    /// The profiler that the engine starts. It records samples, values and the registered fields as
    /// text lines, one a record, in one file under ProfileDataPath, and packs and sends them on quit.
    /// </summary>
    public class WELVANOProfiler : MonoBehaviour, IUWAAPI
    {
        List<RegisterValue> registerValues = new List<RegisterValue>();
        Stack<KeyValuePair<string, long>> samples = new Stack<KeyValuePair<string, long>>();
        StreamWriter writer;
        String runName;

        public void Awake()
        {
            // CheckPath creates the data folders first, because CreateText below fails if
            // ProfileDataPath does not exist.
            WELVANOConfig.CheckPath();
            WELVANOConfig.CheckIP();
            WELVANOConfig.CheckWELVANOKey(WELVANOConfig.WELVANOKey);
            // The start time names this run's file and upload.
            runName = DateTime.Now.ToString("yyyyMMddHHmmssfff");
            writer = File.CreateText(WELVANOConfig.ProfileDataPath + "/" + runName + ".txt");
            // Set comes last, so forwarded calls arrive only once the writer is open.
            WELVANOEngine.Set(this);
        }

        public void Update()
        {
            for (int i = 0; i < registerValues.Count; i++)
            {
                RegisterValue registerValue = registerValues[i];
                // Example: with deltaTime 1 and interval 2.5, the field is written on the third
                // Update. The timer then restarts at 0, dropping the 0.5 excess.
                registerValue.updateCurrent += Time.deltaTime;
                if (registerValue.updateCurrent < registerValue.updateInterval)
                {
                    continue;
                }
                registerValue.updateCurrent = 0;
                object[] values = registerValue.GetValue();
                // A null value means the watched instance is gone.
                if (values == null)
                {
                    // Decrementing i keeps the loop on the entry that moved into this slot.
                    registerValues.RemoveAt(i--);
                    continue;
                }
                // Instance fields go under their instance name and static fields under their type
                // name, as in "field player.hp 90".
                Record("field", (registerValue.instanceName ?? registerValue.typeName) + "." + registerValue.fieldName, values);
            }
        }

        public void OnApplicationQuit()
        {
            // Closing flushes the file before Pack reads the folder.
            writer.Close();
            WELVANOUtils.Pack();
            // The upload is named from the run name, an underscore and the zip's file name.
            WELVANOUtils.Send(runName + "_");
        }

        public void PushSample(string sampleName)
        {
            samples.Push(new KeyValuePair<string, long>(sampleName, Stopwatch.GetTimestamp()));
        }

        public void PopSample()
        {
            // Popping an empty stack throws InvalidOperationException.
            KeyValuePair<string, long> sample = samples.Pop();
            // Ticks become milliseconds: 2,000,000 ticks at a Frequency of 10,000,000 is 200 ms.
            double milliseconds = (Stopwatch.GetTimestamp() - sample.Value) * 1000.0 / Stopwatch.Frequency;
            Record("sample", sample.Key, milliseconds);
        }

        public void LogValue(string valueName, float value)
        {
            Record("value", valueName, value);
        }

        public void LogValue(string valueName, int value)
        {
            Record("value", valueName, value);
        }

        public void LogValue(string valueName, Vector3 value)
        {
            Record("value", valueName, value.x, value.y, value.z);
        }

        public void LogValue(string valueName, bool value)
        {
            Record("value", valueName, value);
        }

        public void Register(object classObj, string instanceName, string fieldName, float updateInterval)
        {
            RegisterValue registerValue = new RegisterValue();
            // When Init returns false, for example on a missing field or an unsupported type,
            // nothing is registered.
            if (registerValue.Init(classObj, null, fieldName, instanceName, updateInterval))
                registerValues.Add(registerValue);
        }

        public void Register(Type classType, string fieldName, float updateInterval)
        {
            RegisterValue registerValue = new RegisterValue();
            if (registerValue.Init(null, classType, fieldName, null, updateInterval))
                registerValues.Add(registerValue);
        }

        void Record(string kind, string name, params object[] values)
        {
            // The invariant culture writes 2.5 in any locale. A bool is written as True or False,
            // and a Vector3 as three numbers.
            writer.WriteLine(kind + " " + name + " "
                + string.Join(" ", values.Select(value => Convert.ToString(value, CultureInfo.InvariantCulture))));
        }
    }
}
