// Stand-in for Unity's UI package (UnityEngine.UI): the namespace only, so that its using compiles.
namespace UnityEngine.UI
{
}
