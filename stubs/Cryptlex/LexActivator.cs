// Stands in for the Cryptlex LexActivator licence library and its licence server, which the
// package registry does not serve. Only what the add-in's commands call is here. It always
// refuses: there is no genuine licence and no trial, it holds no key, and nothing makes it pass.

using System;

namespace Cryptlex
{
    public static class LexActivator
    {
        public enum PermissionFlags
        {
            Default = 0,
            LA_USER = 1
        }

        public const int LA_OK = 0;
        public const int LA_FAIL = 1;
        public const int LA_EXPIRED = 20;

        internal static string ProductData { get; private set; }

        internal static string ProductId { get; private set; }

        internal static PermissionFlags Flags { get; private set; }

        public static void SetProductData(string productData)
        {
            ProductData = productData;
        }

        public static void SetProductId(string productId, PermissionFlags flags)
        {
            ProductId = productId;
            Flags = flags;
        }

        // No licence was ever activated on this machine.
        public static int IsLicenseGenuine()
        {
            return LA_FAIL;
        }

        // No trial was ever started on this machine.
        public static int IsTrialGenuine()
        {
            return LA_FAIL;
        }
    }

    public class LexActivatorException : Exception
    {
        public LexActivatorException(int code, string message)
            : base(message)
        {
            Code = code;
        }

        public int Code { get; private set; }
    }
}
