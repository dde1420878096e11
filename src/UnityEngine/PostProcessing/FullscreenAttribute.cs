/*
 * Four PropertyAttribute types that only keep their constructor arguments in public fields and add
 * no behaviour.
 */
namespace UnityEngine.PostProcessing
{
    // GetSet
    public sealed class GetSetAttribute : PropertyAttribute
    {
        public readonly string name;
        /// <summary>
        /// Public and writable, unlike name, and not set in this file.
        /// </summary>
        public bool dirty;

        public GetSetAttribute(string name)
        {
            this.name = name;
        }
    }

    // Min
    public sealed class MinAttribute : PropertyAttribute
    {
        public readonly float min;

        public MinAttribute(float min)
        {
            this.min = min;
        }
    }

    // Trackball
    public sealed class TrackballAttribute : PropertyAttribute
    {
        public readonly string method;

        public TrackballAttribute(string method)
        {
            this.method = method;
        }
    }

    // TrackballGroup
    public sealed class TrackballGroupAttribute : PropertyAttribute
    {
        /// <summary>
        /// Takes no arguments; being attached to a field is all it carries.
        /// </summary>
        public TrackballGroupAttribute()
        { }
    }
}
