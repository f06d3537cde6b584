// Stand-in for the engine's Animator (UnityEngine), continued: reading a bool parameter back, as a
// state machine (here the Cinemachine state-driven camera stand-in) does; unset reads false.
namespace UnityEngine
{
    public partial class Animator
    {
        public bool GetBool(string name) => mBools != null && mBools.TryGetValue(name, out bool value) && value;
    }
}
