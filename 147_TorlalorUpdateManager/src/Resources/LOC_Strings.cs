namespace Torlalor.UpdateManager.Resources
{
    /// <summary>
    /// The quoting of installation history fields.
    /// Hidden strings: each member gives a placeholder made from its name.
    /// </summary>
    public static class LOC_Strings
    {
        public static string Xi6u1FAPIHGSfuYKzQK
        {
            get { return "#Xi6u1FAPIHGSfuYKzQK"; }
        }

        public static string aVGEUKv8xHp1xvd
        {
            get { return "#aVGEUKv8xHp1xvd"; }
        }

        public static string yRgHUTPsW9dU8ovsv
        {
            get { return "#yRgHUTPsW9dU8ovsv"; }
        }
    }
}
