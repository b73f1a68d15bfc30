/*
 * Maps and unmaps a network share to a local drive letter through the Windows networking API in
 * mpr.dll, and sets volume labels through kernel32. Callers set LocalDrive, ShareName, Persistent
 * and Force, then call MapDrive or UnMapDrive. Both read these fields at call time and turn any
 * nonzero API result into a Win32Exception.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Windows;
using System.Security.Principal;
using System.Security;
using System.Security.AccessControl;

namespace WrenchDrive
{
    /// <summary>
    /// UnMapDrive cancels whatever connection is at LocalDrive, whether or not this instance
    /// created it.
    /// </summary>
    public class CNetworkDrive
    {
        private const int RESOURCETYPE_DISK = 0x1;
        private const int CONNECT_INTERACTIVE = 0x8;
        private const int CONNECT_PROMPT = 0x10;
        private const int CONNECT_UPDATE_PROFILE = 0x1;
        private const int CONNECT_REDIRECT = 0x80;
        private const int CONNECT_COMMANDLINE = 0x800;
        private const int CONNECT_CMD_SAVECRED = 0x1000;

        /// <summary>
        /// Member order and ANSI strings follow the NETRESOURCEA layout that WNetAddConnection2A
        /// reads, so the members must not be reordered.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private struct structNetResource
        {
            public int iScope;
            public int iType;
            public int iDisplayType;
            public int iUsage;
            public string sLocalName;
            public string sRemoteName;
            public string sComment;
            public string sProvider;
        }

        [DllImport("mpr.dll", EntryPoint = "WNetCancelConnection2A", CharSet = CharSet.Ansi)]
        private static extern int WNetCancelConnection2A(string psName, int piFlags, int pfForce);

        [DllImport("mpr.dll", EntryPoint = "WNetAddConnection2A", CharSet = CharSet.Ansi)]
        private static extern int WNetAddConnection2A(ref structNetResource pstNetRes, string psPassword, string psUsername, int piFlags);

        [DllImport("kernel32.dll",SetLastError = true, CharSet = CharSet.Auto)]
        internal static extern bool SetVolumeLabelW(string driveLetter, string volumeName);

        private string lsDrive = "s:";
        private string lsShareName = @"\\Computer\C$";
        private bool lsPersistent = false;
        private bool IsForce = false;      

        public string LocalDrive
        {
            get { return lsDrive; }
            set
            {
                // Keeps only the first character and appends a colon, so "S:\Data" becomes "S:"
                // and "s" becomes "s:". An empty value clears the drive, and a null value throws.
                if (value.Length < 1) { lsDrive = ""; }
                else { lsDrive = value.Substring(0, 1) + ":"; } ;                              
            }
        }

        public string ShareName
        {
            get { return lsShareName; }
            set { lsShareName = value; }
        }

        public bool Persistent
        {
            get { return lsPersistent; }
            set { lsPersistent = value; }
        }

        public bool Force
        {
            get { return IsForce; }
            set { IsForce = value; }
        }

        public void MapDrive() {
            wMapDrive(); 
        }

        public void UnMapDrive() {
            wUnMapDrive(IsForce);
        }

        private void wMapDrive()
        {
            structNetResource vstNetRes = new structNetResource();

            vstNetRes.iScope = 2;
            vstNetRes.iType = RESOURCETYPE_DISK;
            vstNetRes.iDisplayType = 3;
            vstNetRes.iUsage = 0x00000001;
            vstNetRes.sRemoteName = lsShareName;
            vstNetRes.sLocalName = lsDrive;

            int viFlags = 0;           

            // CONNECT_UPDATE_PROFILE asks Windows to remember the mapping across logons; without
            // it the mapping lasts only for the session.
            if (lsPersistent)
                viFlags += CONNECT_UPDATE_PROFILE;

            // A null password and user name make the connection use the current user's
            // credentials.
            int viResult = WNetAddConnection2A(ref vstNetRes, null, null, viFlags);

            // Zero means success; a positive Windows error code becomes a Win32Exception with the
            // system message.
            if (viResult > 0)
                throw new Win32Exception(viResult);
        }

        private void wUnMapDrive(bool pfForce)
        {
            int viFlags = 0;

            // With Persistent set, the cancel also removes the remembered mapping from the user
            // profile.
            if (lsPersistent)
                viFlags += CONNECT_UPDATE_PROFILE;

            // Force goes in as 1 or 0; with 1 the connection is dropped even when files are open
            // on it.
            int viResult = WNetCancelConnection2A(lsDrive, viFlags, Convert.ToInt32(pfForce));

            if (viResult > 0)
                throw new Win32Exception(viResult);
        }

        /// <summary>
        /// Returns false on failure; because the import sets SetLastError,
        /// Marshal.GetLastWin32Error then gives the reason.
        /// </summary>
        public bool SetVolumeName(string driveLetter, string volumeName)
        {
            return SetVolumeLabelW(driveLetter, volumeName);
        }
    }
}
