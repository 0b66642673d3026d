/*
 * Builds a .lnk file from values gathered by the setters, which only store them, so they may be
 * called in any order before Save. Save derives the LinkFlags from which strings are non-empty and
 * writes the 76-byte header, using the target file's attributes, times and size when it exists on
 * disk. It then writes the optional LinkInfo, the working directory and the arguments in that
 * order, and a closing zero block.
 */
using System;
using System.IO;
using System.Text;

namespace Downloader.Services
{
    /// <summary>
    /// Writes a Windows shell link (.lnk) in the [MS-SHLLINK] format, without COM. The target is
    /// stored as a LinkInfo local base path; there is no LinkTargetIDList.
    /// </summary>
    public class ShortcutWriter
    {
        // Show states allowed for the ShowCommand header field.
        public enum ShortcutKind
        {
            Normal = 1,
            Maximized = 3,
            Minimized = 7
        }

        private const uint HasLinkInfo = 0x02;
        private const uint HasWorkingDir = 0x10;
        private const uint HasArguments = 0x20;
        private const uint IsUnicode = 0x80;
        private const uint FileAttributeNormal = 0x80;

        private static readonly Guid linkClsid = new Guid("00021401-0000-0000-C000-000000000046");

        private string targetPath;
        private string workingDirectory;
        private string arguments;
        private ShortcutKind windowStyle = ShortcutKind.Normal;

        public void SetTargetPath(string path)
        {
            targetPath = path;
        }

        public void SetWorkingDirectory(string path)
        {
            workingDirectory = path;
        }

        public void SetArguments(string args)
        {
            arguments = args;
        }

        public void SetWindowStyle(ShortcutKind kind)
        {
            windowStyle = kind;
        }

        public void Save(string linkPath)
        {
            bool hasTarget = !String.IsNullOrEmpty(targetPath);
            bool hasWorkingDir = !String.IsNullOrEmpty(workingDirectory);
            bool hasArguments = !String.IsNullOrEmpty(arguments);

            // The flags must match the blocks written below, because a reader walks the optional
            // structures by these bits; a set bit without its block, or a block without its bit,
            // shifts every later field. IsUnicode marks the StringData as UTF-16.
            uint flags = IsUnicode
                | (hasTarget ? HasLinkInfo : 0u)
                | (hasWorkingDir ? HasWorkingDir : 0u)
                | (hasArguments ? HasArguments : 0u);

            // A missing or unset target still gives a valid link, whose header then carries normal
            // attributes and zero times and size.
            FileInfo target = hasTarget ? new FileInfo(targetPath) : null;
            bool targetExists = target != null && target.Exists;

            using (FileStream stream = new FileStream(linkPath, FileMode.Create, FileAccess.Write))
            using (BinaryWriter writer = new BinaryWriter(stream, Encoding.Unicode))
            {
                // ShellLinkHeader (76 bytes)
                writer.Write(0x4C);
                writer.Write(linkClsid.ToByteArray());
                writer.Write(flags);
                writer.Write(targetExists ? (uint)target.Attributes : FileAttributeNormal);
                writer.Write(targetExists ? target.CreationTimeUtc.ToFileTimeUtc() : 0L);
                writer.Write(targetExists ? target.LastAccessTimeUtc.ToFileTimeUtc() : 0L);
                writer.Write(targetExists ? target.LastWriteTimeUtc.ToFileTimeUtc() : 0L);
                // Only the low 32 bits of the size are stored: a 5 GiB file (0x140000000) is
                // written as 0x40000000.
                writer.Write(targetExists ? (uint)(target.Length & 0xFFFFFFFF) : 0u);
                writer.Write(0);                 // IconIndex
                writer.Write((uint)windowStyle); // ShowCommand
                writer.Write((ushort)0);         // HotKey
                writer.Write((ushort)0);         // Reserved1
                writer.Write(0);                 // Reserved2
                writer.Write(0);                 // Reserved3

                if (hasTarget)
                {
                    WriteLinkInfo(writer, targetPath);
                }
                // The format fixes the order of StringData, and the working directory comes before
                // the arguments, so these two blocks must stay in this order.
                if (hasWorkingDir)
                {
                    WriteStringData(writer, workingDirectory);
                }
                if (hasArguments)
                {
                    WriteStringData(writer, arguments);
                }

                writer.Write(0); // TerminalBlock
            }
        }

        private static void WriteLinkInfo(BinaryWriter writer, string localBasePath)
        {
            // LinkInfo layout: the 28-byte header, the VolumeID at offset 28, the path at 45, then
            // a one-byte suffix. For C:\App\a.exe in a single-byte code page (13 bytes with its
            // NUL), the suffix sits at 58 and LinkInfoSize is 59.
            const int headerSize = 0x1C;
            const int volumeIdSize = 0x11; // 16-byte fixed part + empty NUL-terminated label
            // LocalBasePath is a NUL-terminated byte string, so the path is encoded in the system
            // ANSI code page rather than UTF-16.
            byte[] basePath = Encoding.Default.GetBytes(localBasePath + "\0");
            int localBasePathOffset = headerSize + volumeIdSize;
            int commonPathSuffixOffset = localBasePathOffset + basePath.Length;

            writer.Write(commonPathSuffixOffset + 1); // LinkInfoSize
            writer.Write(headerSize);
            writer.Write(1);                          // VolumeIDAndLocalBasePath
            writer.Write(headerSize);                 // VolumeIDOffset
            writer.Write(localBasePathOffset);
            writer.Write(0);                          // CommonNetworkRelativeLinkOffset
            writer.Write(commonPathSuffixOffset);

            // VolumeID
            writer.Write(volumeIdSize);
            writer.Write(3);    // DRIVE_FIXED
            writer.Write(0);    // DriveSerialNumber
            // Offset 16 points just past the four 4-byte fields, at the single zero byte that
            // forms an empty volume label.
            writer.Write(0x10); // VolumeLabelOffset
            writer.Write((byte)0);

            writer.Write(basePath);
            writer.Write((byte)0); // empty CommonPathSuffix
        }

        private static void WriteStringData(BinaryWriter writer, string value)
        {
            // CountCharacters is a 16-bit count of UTF-16 units with no terminator; checked makes
            // a string over 65535 characters throw OverflowException rather than write a wrapped
            // count.
            writer.Write(checked((ushort)value.Length));
            writer.Write(Encoding.Unicode.GetBytes(value));
        }
    }
}
