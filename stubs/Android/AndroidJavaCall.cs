// Stand-in for Unity's Android Java bridge: one call that was asked of Java (nothing runs).
namespace UnityEngine
{
    public class AndroidJavaCall
    {
        public string kind;
        public string className;
        public string member;
        public object[] args;
    }
}
