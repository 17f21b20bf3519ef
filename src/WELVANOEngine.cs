/// <summary>
/// Static front for the profiler. Sample and value calls are dropped until Set supplies an API, but
/// field registrations are queued and replayed then.
/// </summary>
public class WELVANOEngine
{
    private class SavedParams
    {
        public bool IsStatic;
        /// <summary>
        /// Held weakly so a queued registration does not keep the instance alive; collected
        /// instances are dropped on replay.
        /// </summary>
        public System.WeakReference classObj;
        public System.Type classType;
        public string fieldName;
        public string instanceName;
        public float updateInterval = -1f;
    }

    private static WELVANO.IUWAAPI _instance = null;
    private static System.Collections.Generic.List<SavedParams> savedParams = new System.Collections.Generic.List<SavedParams>();

    public static void Set(WELVANO.IUWAAPI api)
    {
        // Setting the same API again returns early, so the queue is never replayed twice for it.
        if (_instance == api)
            return; //The same

        _instance = api;

        // Setting null only detaches: the queue is kept and later Register calls add to it again.
        if (savedParams.Count > 0 && null != api)
        {
            foreach (SavedParams savedParam in savedParams)
            {
                if (savedParam.IsStatic)
                {
                    // _instance is already set, so Register forwards to the API and never appends
                    // to the list being enumerated.
                    Register(savedParam.classType, savedParam.fieldName, savedParam.updateInterval);
                }
                else if (!savedParam.IsStatic && savedParam.classObj.Target is object target)
                {
                    Register(target, savedParam.instanceName, savedParam.fieldName, savedParam.updateInterval);
                }
            }
            // Cleared after replay; entries whose object was collected are discarded, not kept for
            // a later API.
            savedParams.Clear();
        }
    }

    public static void PushSample(string sampleName)
    {
        if (null != _instance)
            _instance.PushSample(sampleName);
    }

    public static void PopSample()
    {
        if (null != _instance)
            _instance.PopSample();
    }

    public static void LogValue(string valueName, float value)
    {
        if (null != _instance)
            _instance.LogValue(valueName, value);
    }

    public static void LogValue(string valueName, int value)
    {
        if (null != _instance)
            _instance.LogValue(valueName, value);
    }

    public static void LogValue(string valueName, UnityEngine.Vector3 value)
    {
        if (null != _instance)
            _instance.LogValue(valueName, value);
    }
    public static void LogValue(string valueName, bool value)
    {
        if (null != _instance)
            _instance.LogValue(valueName, value);
    }

    /// <summary>
    /// 注册对象实例的字段。尚未设置接口时先保存参数，设置后再注册。
    /// </summary>
    /// <param name="classObj"></param>
    /// <param name="instanceName">实例的名称。</param>
    /// <param name="fieldName">类型的字段的名称</param>
    /// <param name="updateInterval"> 更新间隔的时间。</param>
    public static void Register(object classObj, string instanceName, string fieldName, float updateInterval)
    {
        if (null != _instance)
            _instance.Register(classObj, instanceName, fieldName, updateInterval);
        else
            savedParams.Add(new SavedParams() { IsStatic = false, classObj = new System.WeakReference(classObj), instanceName = instanceName, fieldName = fieldName, updateInterval = updateInterval });
    }

    /// <summary>
    /// 注册类型的静态变量
    /// </summary>
    /// <param name="classType">要注册静态字段的类型</param>
    /// <param name="fieldName">类型的字段的名称</param>
    /// <param name="updateInterval"> 更新间隔的时间。</param>
    public static void Register(System.Type classType, string fieldName, float updateInterval)
    {
        if (null != _instance)
            _instance.Register(classType, fieldName, updateInterval);
        else
            savedParams.Add(new SavedParams() { IsStatic = true, classType = classType, fieldName = fieldName, updateInterval = updateInterval });
    }
}
