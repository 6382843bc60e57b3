// Stand-in helper on UnityEngine.Object for the stand-in's own components: tells a copy made by Instantiate that its collections are still its original's.
namespace UnityEngine
{
    public partial class Object
    {
        int m_StateOwner;

        // True the first time an object reads its state, and again after Instantiate copied it (a clone gets a new instance id).
        internal bool ClaimState()
        {
            if (m_StateOwner == m_InstanceID) return false;
            m_StateOwner = m_InstanceID;
            return true;
        }
    }
}
