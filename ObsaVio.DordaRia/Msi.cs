using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Windows;
using Microsoft.Win32;

namespace ObsaVio.DordaRia
{
    public static class Msi
    {
        public const int ERROR_SUCCESS = 0;
        public const int ERROR_SUCCESS_REBOOT_REQUIRED = 3010;

        /// <summary>
        /// Enumerate the products related to the upgrade code "strUpgradeCode" and write the product code
        /// of the product at index "iIndex" to "sbProductCode".
        /// </summary>
        /// <param name="strUpgradeCode">The product's upgrade code.</param>
        /// <param name="reserved">Reserved value which must be zero.</param>
        /// <param name="iIndex">The zero-based index of the product to be enumerated.</param>
        /// <param name="sbProductCode">String containing the product code.</param>
        /// <returns>Outcome of the operation, refer to Windows Installer error return codes.</returns>
        [DllImport("msi.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern UInt32 MsiEnumRelatedProducts(String strUpgradeCode, Int32 reserved, Int32 iIndex, [Out] StringBuilder sbProductCode);

        [DllImport("msi.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern Int32 MsiGetProductInfo(
                    string product, string property, [Out] StringBuilder valueBuf, ref int len);

        /// <summary>
        /// Returns null when no related product is installed or its version cannot be read.
        /// </summary>
        public static Version GetInstalledVersion(string upgradeCode)
        {
            Version result = null;

            StringBuilder productCode = new StringBuilder(255);
            StringBuilder valueBuf = new StringBuilder(255);
            // The capacity in characters, matching valueBuf. The call reads it as the buffer size
            // and can rewrite it.
            Int32 len = 255;

            // Only index 0 is asked for, so if several products share the upgrade code, only the
            // first one the installer reports is used. Any non-success result leaves the result
            // null.
            if (Msi.MsiEnumRelatedProducts(upgradeCode, 0, 0, productCode) == Msi.ERROR_SUCCESS)
            {
                if (Msi.MsiGetProductInfo(productCode.ToString(), "VersionString", valueBuf, ref len) == Msi.ERROR_SUCCESS)
                {
                    // Throws if the installer's VersionString is not something Version can parse.
                    result = new Version(valueBuf.ToString());
                }
            }

            return result;
        }
    }
}
