namespace Torlalor.UpdateManager.Resources
{
    /// <summary>
    /// Keys of the installation history writer's log messages.
    /// Hidden strings: each member gives a placeholder made from its name.
    /// </summary>
    public static class LOC_LogMessages
    {
        public static string Alg5S8uOUdBuXRbDHdX
        {
            get { return "#Alg5S8uOUdBuXRbDHdX"; }
        }

        public static string VvEW9LU4Mn8awzaVkjq
        {
            get { return "#VvEW9LU4Mn8awzaVkjq"; }
        }

        public static string ChqhO8Cop6xUsNXhaqV
        {
            get { return "#ChqhO8Cop6xUsNXhaqV"; }
        }

        public static string kz8HLT4nf9PYYtzS4Pz
        {
            get { return "#kz8HLT4nf9PYYtzS4Pz"; }
        }

        public static string MTyJEgu25SxLu8cknNh
        {
            get { return "#MTyJEgu25SxLu8cknNh"; }
        }

        public static string cT7xqlkokYjgjR0gU51
        {
            get { return "#cT7xqlkokYjgjR0gU51"; }
        }
    }
}
