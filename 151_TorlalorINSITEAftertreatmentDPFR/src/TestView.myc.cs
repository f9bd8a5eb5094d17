namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer
{
    public sealed partial class TestView
    {
    }
}
