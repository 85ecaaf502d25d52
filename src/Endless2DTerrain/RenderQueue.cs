/*
 * Integer constants naming three render layers, with Background as zero.
 */
namespace Endless2DTerrain
{
    public static class RenderQueue
    {
        public const int FrontPlane = 1;
        public const int DetailPlane = 2;
        public const int Background = 0;
    }
}
