/*
 * Plain settable pair: an animation duration value and a flag for whether to animate.
 */
namespace Assets.Script.Data.Model
{
    public class AnimationConfig
    {
        public float AnimationTime
        {
            get;
            set;
        }

        public bool NeedAnimation
        {
            get;
            set;
        }
    }
}
