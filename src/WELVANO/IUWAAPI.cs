using UnityEngine;

namespace WELVANO
{
    /// <summary>
    /// The profiler that WELVANOEngine forwards to once Set supplies it.
    /// </summary>
    public interface IUWAAPI
    {
        void PushSample(string sampleName);
        void PopSample();
        void LogValue(string valueName, float value);
        void LogValue(string valueName, int value);
        void LogValue(string valueName, Vector3 value);
        void LogValue(string valueName, bool value);
        void Register(object classObj, string instanceName, string fieldName, float updateInterval);
        void Register(System.Type classType, string fieldName, float updateInterval);
    }
}
