namespace ValtaVex
{
    static class GVar
    {
        /// <summary>Key of the saved login password's encryption.</summary>
        public const string CRYPT_KEY = "VaLtAvEx";

        /// <summary>The user signed in at the licence manager.</summary>
        public static EmployeeInfo LoginUser = new EmployeeInfo();
    }
}
