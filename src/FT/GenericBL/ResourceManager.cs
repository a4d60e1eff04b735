using System.Globalization;

namespace FT.GenericBL
{
    public static class ResourceManager
    {
        private static readonly System.Resources.ResourceManager rmColumnNames =
            new System.Resources.ResourceManager("FT.GenericBL.ColumnNames", typeof(ResourceManager).Assembly);

        /// <summary>
        /// The display name of a column name in the current UI culture (ColumnNames.resx); a name with
        /// no entry comes back unchanged.
        /// </summary>
        public static string GetCultureSpecificNames(string strName)
        {
            string strCultureName = rmColumnNames.GetString(strName, CultureInfo.CurrentUICulture);
            return strCultureName ?? strName;
        }
    }
}
