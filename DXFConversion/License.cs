using System;

namespace DXFConversion
{
    /// <summary>
    /// Licence check of this library: the SG-Lock dongle is asked through SGLock. The dongle answers
    /// only after the product's authentication code (8 words and a 128-bit key) and product id
    /// have been given; neither is part of these sources, so every member answers "not licensed".
    /// A missing or unusable sglw32 library is a refusal too.
    /// </summary>
    public static class License
    {
        // Not in the sources: without them the dongle cannot be authenticated.
        private static readonly UInt32[] authentCode = null;
        private static readonly UInt32? productId = null;

        private static bool isChecked = false;

        /// <summary>
        /// Result of the dongle check; the dongle is asked on first use.
        /// </summary>
        public static bool Licensed => CheckLicense();

        /// <summary>
        /// Result of the last dongle check.
        /// </summary>
        public static bool LicenseApproved { get; private set; }

        /// <summary>
        /// Asks the dongle once and keeps the answer.
        /// </summary>
        public static bool CheckLicense()
        {
            if (!isChecked)
            {
                LicenseApproved = AskDongle();
                isChecked = true;
            }
            return LicenseApproved;
        }

        private static bool AskDongle()
        {
            if (authentCode == null || !productId.HasValue)
                return false;
            try
            {
                if (SGLock.SglAuthent(authentCode) != SGLock.SGL_SUCCESS)
                    return false;
                return SGLock.SglSearchLock(productId.Value) == SGLock.SGL_SUCCESS;
            }
            catch (Exception)
            {
                // DllNotFoundException, EntryPointNotFoundException, BadImageFormatException ...:
                // no usable dongle library is a refusal.
                return false;
            }
        }
    }
}
