// Stand-in for the DOTween library: levelloader imports its namespace and uses nothing of it.
namespace DG.Tweening
{
    public static class DOTween
    {
    }
}
