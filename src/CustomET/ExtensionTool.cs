namespace CustomET
{
    public static class ExtensionTool
    {
        // Anything but "true" or "false" in any case is false.
        public static bool ToBool(string value)
        {
            bool result;
            bool.TryParse(value, out result);
            return result;
        }

        // Anything but a whole number is 0.
        public static int ToInt(string value)
        {
            int result;
            int.TryParse(value, out result);
            return result;
        }
    }
}
