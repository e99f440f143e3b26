// Stand-in for HOTween (Holoville.HOTween): the settings of a sequence, chained.
namespace Holoville.HOTween
{
    public class SequenceParms
    {
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;

        public SequenceParms Loops(int loops)
        {
            this.loops = loops;
            return this;
        }

        public SequenceParms Loops(int loops, LoopType loopType)
        {
            this.loops = loops;
            this.loopType = loopType;
            return this;
        }
    }
}
