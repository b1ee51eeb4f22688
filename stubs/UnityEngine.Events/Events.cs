// Stand-in for UnityEngine.Events: the scripts only import the namespace, so it holds the plain callback type.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
