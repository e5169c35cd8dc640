// Stand-in for the two enums of WPF's PresentationCore that DrawingTagCreator names; WPF has no build
// for Mono. Nothing else of WPF is here.
namespace System.Windows.Media
{
    public enum PenLineCap
    {
        Flat,
        Square,
        Round
    }

    public enum PenLineJoin
    {
        Miter,
        Bevel,
        Round
    }
}
