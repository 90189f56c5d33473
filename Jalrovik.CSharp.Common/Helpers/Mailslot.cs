using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32.SafeHandles;

namespace Jalrovik.CSharp.Common.Helpers
{
    /// <summary>
    /// Sends messages to a Windows mailslot (\\.\mailslot\name), e.g. the status monitor's.
    /// </summary>
    public class MailslotClient
    {
        private readonly string name;

        public MailslotClient(string name)
        {
            this.name = name;
        }

        //  Throws Win32Exception when no mailslot of that name listens.
        public void SendMessage(string message)
        {
            using (SafeFileHandle handle = MailslotNative.CreateFile(MailslotNative.Path(name), MailslotNative.GENERIC_WRITE, MailslotNative.FILE_SHARE_READ, IntPtr.Zero, MailslotNative.OPEN_EXISTING, 0, IntPtr.Zero))
            {
                if (handle.IsInvalid)
                {
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                }
                byte[] bytes = Encoding.UTF8.GetBytes(message);
                uint written;
                if (!MailslotNative.WriteFile(handle, bytes, (uint)bytes.Length, out written, IntPtr.Zero))
                {
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                }
            }
        }
    }

    /// <summary>
    /// A Windows mailslot of this program that other programs send messages to.
    /// </summary>
    public class MailslotServer : IDisposable
    {
        private readonly SafeFileHandle handle;

        public MailslotServer(string name)
        {
            handle = MailslotNative.CreateMailslot(MailslotNative.Path(name), 0, 0, IntPtr.Zero);
            if (handle.IsInvalid)
            {
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }
        }

        //  The next message, or null when none is waiting.
        public string GetNextMessage()
        {
            uint maxSize, nextSize, count, timeout;
            if (!MailslotNative.GetMailslotInfo(handle, out maxSize, out nextSize, out count, out timeout) || nextSize == MailslotNative.MAILSLOT_NO_MESSAGE)
            {
                return null;
            }
            byte[] buffer = new byte[nextSize];
            uint read;
            if (!MailslotNative.ReadFile(handle, buffer, nextSize, out read, IntPtr.Zero))
            {
                return null;
            }
            return Encoding.UTF8.GetString(buffer, 0, (int)read);
        }

        public void Dispose()
        {
            handle.Dispose();
        }
    }

    internal static class MailslotNative
    {
        internal const uint GENERIC_WRITE = 0x40000000;
        internal const uint FILE_SHARE_READ = 1;
        internal const uint OPEN_EXISTING = 3;
        internal const uint MAILSLOT_NO_MESSAGE = 0xFFFFFFFF;

        internal static string Path(string name)
        {
            return @"\\.\mailslot\" + name;
        }

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        internal static extern SafeFileHandle CreateMailslot(string name, uint maxMessageSize, uint readTimeout, IntPtr securityAttributes);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool GetMailslotInfo(SafeFileHandle mailslot, out uint maxMessageSize, out uint nextSize, out uint messageCount, out uint readTimeout);

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        internal static extern SafeFileHandle CreateFile(string fileName, uint desiredAccess, uint shareMode, IntPtr securityAttributes, uint creationDisposition, uint flags, IntPtr template);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool ReadFile(SafeFileHandle file, byte[] buffer, uint toRead, out uint read, IntPtr overlapped);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool WriteFile(SafeFileHandle file, byte[] buffer, uint toWrite, out uint written, IntPtr overlapped);
    }
}
