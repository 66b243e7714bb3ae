namespace VMSWizz
{
    class utils
    {
        /// <summary>
        /// The connection string of the server that the settings name.
        /// </summary>
        internal static string getConnStr()
        {
            return Properties.Settings.Default.connStr;
        }
    }
}
