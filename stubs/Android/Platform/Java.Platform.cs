// Stand-in for the Android host's Java runtime (Java.Lang, Java.IO, Java.Util, Java.Net) as the
// Android side calls it. These types are the bindings helper's (stubs/Android/Java); these partial
// parts add what the Android side calls. Files, processes, addresses and regexes hand on to .NET.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Java.Lang
{
    public partial class RuntimeException : Exception { public RuntimeException(string message) : base(message) { } }
    public partial class IllegalStateException : RuntimeException { public IllegalStateException(string message) : base(message) { } }
    public partial class SecurityException : RuntimeException { public SecurityException(string message) : base(message) { } }
    public partial class ArrayIndexOutOfBoundsException : RuntimeException { public ArrayIndexOutOfBoundsException(string message) : base(message) { } }

    public partial interface ICharSequence : Android.Runtime.IJavaObject
    {
        char CharAt(int index);
        int Length();
    }

    public sealed partial class String : Object, ICharSequence
    {
        private readonly string _value;
        public String(string value) { _value = value ?? ""; }
        public char CharAt(int index) => _value[index];
        public int Length() => _value.Length;
        public int IndexOf(char c) => _value.IndexOf(c);
        public int LastIndexOf(char c) => _value.LastIndexOf(c);
        public string Substring(int start) => _value.Substring(start);
        public string Substring(int start, int end) => _value.Substring(start, end - start);
        public string Trim() => _value.Trim();
        public override string ToString() => _value;
        public override bool Equals(object obj) => obj is String s ? s._value == _value : obj is string t && t == _value;
        public override int GetHashCode() => _value.GetHashCode();
    }

    public static partial class Character
    {
        public const int OtherSymbol = 28;
        public const int Surrogate = 19;

        public static int GetType(char ch)
        {
            if (char.IsSurrogate(ch)) return Surrogate;
            return System.Globalization.CharUnicodeInfo.GetUnicodeCategory(ch) == System.Globalization.UnicodeCategory.OtherSymbol ? OtherSymbol : 0;
        }
    }

    public static partial class JavaSystem
    {
        private static readonly HashSet<string> Loaded = new HashSet<string>();
        /// <summary>No native libraries here: the load is recorded, as the engine stand-in needs none.</summary>
        public static void LoadLibrary(string libname) { lock (Loaded) Loaded.Add(libname); }
        public static long CurrentTimeMillis() => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }

    /// <summary>Runs commands as host processes.</summary>
    public partial class Runtime : Object
    {
        private static readonly Runtime Instance = new Runtime();
        public static Runtime GetRuntime() => Instance;

        public Process Exec(string command) => Exec(command, null, null);
        public Process Exec(string[] cmdarray) => Start(cmdarray, null, null);

        public Process Exec(string command, string[] envp, Java.IO.File dir)
            => Start(command.Split(new[] { ' ', '\t', '\n', '\r', '\f' }, StringSplitOptions.RemoveEmptyEntries), envp, dir);

        private static Process Start(string[] cmd, string[] envp, Java.IO.File dir)
        {
            if (cmd == null || cmd.Length == 0) throw new ArgumentException("Empty command");
            var info = new System.Diagnostics.ProcessStartInfo(cmd[0])
            {
                RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false,
                WorkingDirectory = dir?.Path ?? System.Environment.CurrentDirectory,
            };
            foreach (var a in cmd.Skip(1)) info.ArgumentList.Add(a);
            foreach (var e in envp ?? new string[0])
            {
                var eq = e.IndexOf('=');
                if (eq > 0) info.Environment[e.Substring(0, eq)] = e.Substring(eq + 1);
            }
            try { return new Process(System.Diagnostics.Process.Start(info)); }
            catch (System.ComponentModel.Win32Exception ex) { throw new Java.IO.IOException($"Cannot run program \"{cmd[0]}\": {ex.Message}"); }
        }

        public void Exit(int status) => System.Environment.Exit(status);
    }

    public partial class Process : Object
    {
        private readonly System.Diagnostics.Process _process;
        internal Process(System.Diagnostics.Process process) { _process = process; }
        public Stream InputStream => _process.StandardOutput.BaseStream;
        public Stream ErrorStream => _process.StandardError.BaseStream;
        public int WaitFor() { _process.WaitForExit(); return _process.ExitCode; }
        public bool WaitFor(long timeout, Java.Util.Concurrent.TimeUnit unit) => _process.WaitForExit((int)unit.ToMillis(timeout));
        public void Destroy() { try { if (!_process.HasExited) _process.Kill(true); } catch (InvalidOperationException) { } }
    }

    public partial class Thread : Object { }
}

namespace Java.IO
{
    public partial class IOException : Java.Lang.Exception { public IOException(string message) : base(message) { } }
    public partial class FileNotFoundException : IOException { public FileNotFoundException(string message) : base(message) { } }

    public sealed partial class FileDescriptor : Java.Lang.Object
    {
        internal FileDescriptor(string path) { Path = path; }
        internal string Path { get; }
    }

    public partial class File : Java.Lang.Object
    {
        public File(string pathname) { Path = pathname; }
        public string Path { get; }
        public string AbsolutePath => System.IO.Path.GetFullPath(Path);
        public string Name => System.IO.Path.GetFileName(Path.TrimEnd('/'));
        public bool IsDirectory => Directory.Exists(Path);
        public bool Exists() => System.IO.File.Exists(Path) || Directory.Exists(Path);

        public bool Mkdir()
        {
            if (Exists() || !Directory.Exists(System.IO.Path.GetDirectoryName(AbsolutePath))) return false;
            Directory.CreateDirectory(Path);
            return true;
        }

        public File[] ListFiles() => IsDirectory ? Directory.GetFileSystemEntries(Path).Select(p => new File(p)).ToArray() : null;

        internal static File Ensure(string path) { Directory.CreateDirectory(path); return new File(path); }

        public override string ToString() => Path;
    }

    public partial class Reader : Java.Lang.Object { internal TextReader Inner; }

    public partial class InputStreamReader : Reader
    {
        public InputStreamReader(Stream stream) { Inner = new StreamReader(stream); }
    }

    public partial class BufferedReader : Reader
    {
        public BufferedReader(Reader reader) { Inner = reader.Inner; }
        public string ReadLine() => Inner.ReadLine();
        public void Close() => Inner.Dispose();
    }
}

namespace Java.Util
{
    public partial class NoSuchElementException : Java.Lang.RuntimeException { public NoSuchElementException(string message) : base(message) { } }

    public partial interface IEnumeration : Android.Runtime.IJavaObject
    {
        bool HasMoreElements { get; }
        Java.Lang.Object NextElement();
    }

    internal sealed class ListEnumeration : Java.Lang.Object, IEnumeration
    {
        private readonly IEnumerator<Java.Lang.Object> _items;
        private bool _has;
        public ListEnumeration(IEnumerable<Java.Lang.Object> items) { _items = items.GetEnumerator(); _has = _items.MoveNext(); }
        public bool HasMoreElements => _has;
        public Java.Lang.Object NextElement()
        {
            if (!_has) throw new NoSuchElementException("No more elements");
            var current = _items.Current;
            _has = _items.MoveNext();
            return current;
        }
    }

    public sealed partial class UUID : Java.Lang.Object
    {
        private readonly Guid _value;
        private UUID(Guid value) { _value = value; }
        public static UUID RandomUUID() => new UUID(Guid.NewGuid());
        public override string ToString() => _value.ToString("D");
    }

    public sealed partial class Locale : Java.Lang.Object
    {
        private readonly System.Globalization.CultureInfo _culture;
        private Locale(System.Globalization.CultureInfo culture) { _culture = culture; }
        /// <summary>The host's locale: the current UI culture.</summary>
        public static Locale Default => new Locale(System.Globalization.CultureInfo.CurrentUICulture);
        public string Language => _culture.TwoLetterISOLanguageName;
    }
}

namespace Java.Util.Regex
{
    [Flags] public enum RegexOptions { None = 0, CaseInsensitive = 2, Multiline = 8, Dotall = 32 }

    public sealed partial class Pattern : Java.Lang.Object
    {
        private readonly System.Text.RegularExpressions.Regex _regex;
        private Pattern(System.Text.RegularExpressions.Regex regex) { _regex = regex; }

        public static Pattern Compile(string regex, RegexOptions flags)
        {
            var options = System.Text.RegularExpressions.RegexOptions.None;
            if (flags.HasFlag(RegexOptions.CaseInsensitive)) options |= System.Text.RegularExpressions.RegexOptions.IgnoreCase;
            if (flags.HasFlag(RegexOptions.Multiline)) options |= System.Text.RegularExpressions.RegexOptions.Multiline;
            if (flags.HasFlag(RegexOptions.Dotall)) options |= System.Text.RegularExpressions.RegexOptions.Singleline;
            return new Pattern(new System.Text.RegularExpressions.Regex(regex, options));
        }

        public Matcher Matcher(Java.Lang.ICharSequence input) => new Matcher(_regex, input?.ToString() ?? "");
    }

    public sealed partial class Matcher : Java.Lang.Object
    {
        private readonly System.Text.RegularExpressions.Regex _regex;
        private readonly string _input;
        internal Matcher(System.Text.RegularExpressions.Regex regex, string input) { _regex = regex; _input = input; }
        public string ReplaceFirst(string replacement) => _regex.Replace(_input, replacement, 1);
    }
}

namespace Java.Util.Concurrent
{
    public sealed partial class TimeUnit : Java.Lang.Object
    {
        private readonly long _ms;
        private TimeUnit(long ms) { _ms = ms; }
        public static readonly TimeUnit Milliseconds = new TimeUnit(1);
        public static readonly TimeUnit Seconds = new TimeUnit(1000);
        public long ToMillis(long duration) => duration * _ms;
    }
}

namespace Java.Net
{
    public partial class SocketException : Java.IO.IOException { public SocketException(string message) : base(message) { } }

    public partial class InetAddress : Java.Lang.Object
    {
        internal InetAddress(System.Net.IPAddress address) { Address = address; }
        internal System.Net.IPAddress Address { get; }
        public bool IsLoopbackAddress => System.Net.IPAddress.IsLoopback(Address);
        public string HostAddress => Address.ToString();

        internal static InetAddress From(System.Net.IPAddress a)
            => a.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork ? new Inet4Address(a) : new Inet6Address(a);
    }

    public sealed partial class Inet4Address : InetAddress { internal Inet4Address(System.Net.IPAddress a) : base(a) { } }
    public sealed partial class Inet6Address : InetAddress { internal Inet6Address(System.Net.IPAddress a) : base(a) { } }

    /// <summary>The host's network interfaces that are up.</summary>
    public sealed partial class NetworkInterface : Java.Lang.Object
    {
        private readonly System.Net.NetworkInformation.NetworkInterface _nic;
        private NetworkInterface(System.Net.NetworkInformation.NetworkInterface nic) { _nic = nic; }

        public static Java.Util.IEnumeration NetworkInterfaces
        {
            get
            {
                try
                {
                    return new Java.Util.ListEnumeration(System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces()
                        .Where(n => n.OperationalStatus == System.Net.NetworkInformation.OperationalStatus.Up)
                        .Select(n => (Java.Lang.Object)new NetworkInterface(n)).ToList());
                }
                catch (System.Net.NetworkInformation.NetworkInformationException e) { throw new SocketException(e.Message); }
            }
        }

        public Java.Util.IEnumeration InetAddresses
            => new Java.Util.ListEnumeration(_nic.GetIPProperties().UnicastAddresses.Select(u => (Java.Lang.Object)InetAddress.From(u.Address)).ToList());
    }
}

namespace Android.Runtime
{
    public static unsafe partial class JNIEnv
    {
        /// <summary>No Java VM runs here, so there is no JNI environment to hand over.</summary>
        public static IntPtr Handle => IntPtr.Zero;
    }
}
