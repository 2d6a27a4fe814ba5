/*
 * P/Invoke declarations for adding a URL reservation. A caller starts the API with HttpInitialize,
 * passes a URLACL set structure to HttpSetServiceConfiguration, and then calls HttpTerminate with
 * the same flags. Each function returns its Win32 status directly as Error, rather than through
 * the last-error value.
 */
using System;
using System.Runtime.InteropServices;

namespace LocalServiceManager.HttpApiACL
{
    /// <summary>
    /// The parts of the Windows HTTP Server API (httpapi.dll) that reserve a URL for a user.
    /// </summary>
    public static class HttpApi
    {
        /// <summary>
        /// Only these status codes are named; any other Win32 status still arrives as its raw
        /// number cast to Error.
        /// </summary>
        public enum Error : uint
        {
            NO_ERROR = 0,
            ERROR_ACCESS_DENIED = 5,
            ERROR_INVALID_PARAMETER = 87,
            ERROR_ALREADY_EXIST = 183,
        }

        [Flags]
        public enum InitFlag : uint
        {
            HTTP_INITIALIZE_SERVER = 0x1,
            HTTP_INITIALIZE_CONFIG = 0x2,
        }

        public enum HTTP_SERVICE_CONFIG_ID
        {
            HttpServiceConfigIPListenList = 0,
            HttpServiceConfigSSLCertInfo,
            HttpServiceConfigUrlAclInfo,
        }

        /// <summary>
        /// Pack = 2 keeps the two ushorts at offsets 0 and 2, giving the 4-byte version value the
        /// API takes by value.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 2)]
        public struct HTTPAPI_VERSION
        {
            public ushort HttpApiMajorVersion;
            public ushort HttpApiMinorVersion;

            public HTTPAPI_VERSION(int majorVersion, int minorVersion)
            {
                HttpApiMajorVersion = (ushort)majorVersion;
                HttpApiMinorVersion = (ushort)minorVersion;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct HTTP_SERVICE_CONFIG_URLACL_KEY
        {
            [MarshalAs(UnmanagedType.LPWStr)]
            public string pUrlPrefix;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct HTTP_SERVICE_CONFIG_URLACL_PARAM
        {
            [MarshalAs(UnmanagedType.LPWStr)]
            public string pStringSecurityDescriptor;
        }

        /// <summary>
        /// Each member marshals as one wide-string pointer, so the set is two pointers. Because
        /// HttpSetServiceConfiguration takes an IntPtr, the caller must marshal this struct into
        /// unmanaged memory and pass that pointer with its Marshal.SizeOf length.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct HTTP_SERVICE_CONFIG_URLACL_SET
        {
            public HTTP_SERVICE_CONFIG_URLACL_KEY KeyDesc;
            public HTTP_SERVICE_CONFIG_URLACL_PARAM ParamDesc;
        }

        [DllImport("httpapi.dll", SetLastError = true)]
        public static extern Error HttpInitialize(HTTPAPI_VERSION Version, InitFlag Flags, IntPtr pReserved);

        [DllImport("httpapi.dll", SetLastError = true)]
        public static extern Error HttpSetServiceConfiguration(IntPtr ServiceIntPtr, HTTP_SERVICE_CONFIG_ID ConfigId, IntPtr pConfigInformation, int ConfigInformationLength, IntPtr pOverlapped);

        [DllImport("httpapi.dll", SetLastError = true)]
        public static extern Error HttpTerminate(InitFlag Flags, IntPtr pReserved);
    }
}
