// Job 12: CNetworkDrive maps, labels and unmaps a drive on the Windows stand-in (stubs/Windows)
using System;
using System.ComponentModel;
using System.IO;
using Xunit;

namespace WrenchDrive.Tests
{
    /// <summary>
    /// Maps S to a share folder, labels it and unmaps it, then checks the native code of each
    /// refused call. Mapped letters show up as folders under WRENCHDRIVE_DRIVES, and labels as
    /// .label files beside them, as the asserts read them.
    /// </summary>
    public class CNetworkDriveTests
    {
        [Fact]
        public void MapLabelUnmap()
        {
            string sRoot = Path.Combine(Path.GetTempPath(), "WrenchDriveTest" + Guid.NewGuid().ToString("N"));
            string sDrives = Path.Combine(sRoot, "Drives"), sShare = Path.Combine(sRoot, "Share");
            Directory.CreateDirectory(sShare);
            Environment.SetEnvironmentVariable("WRENCHDRIVE_DRIVES", sDrives);
            CNetworkDrive oDrive = new CNetworkDrive { LocalDrive = "S", ShareName = sShare, Persistent = true, Force = true };

            oDrive.MapDrive();
            Assert.True(Directory.Exists(Path.Combine(sDrives, "S")));
            Assert.True(oDrive.SetVolumeName(@"S:\", "Wrench Drive"));
            Assert.Equal("Wrench Drive", File.ReadAllText(Path.Combine(sDrives, "S.label")));
            // Mapping a letter that is already mapped is refused with native code 85.
            Assert.Equal(85, Assert.Throws<Win32Exception>(() => oDrive.MapDrive()).NativeErrorCode);
            oDrive.UnMapDrive();
            Assert.False(Directory.Exists(Path.Combine(sDrives, "S")));
            // A second unmap, with the letter no longer mapped, gives 2250.
            Assert.Equal(2250, Assert.Throws<Win32Exception>(() => oDrive.UnMapDrive()).NativeErrorCode);
            oDrive.ShareName = Path.Combine(sRoot, "Missing");
            // A share folder that does not exist gives 67.
            Assert.Equal(67, Assert.Throws<Win32Exception>(() => oDrive.MapDrive()).NativeErrorCode);
            Directory.Delete(sRoot, true);
        }
    }
}
