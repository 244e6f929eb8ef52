// Stand-in for the device side of Xamarin.Essentials (the served package throws for every device
// call off a phone): an Android phone with Internet and a phone-sized display. A test may choose
// iOS or take the device offline.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public readonly struct DevicePlatform : IEquatable<DevicePlatform>
    {
        readonly string nombre;
        DevicePlatform(string nombre) => this.nombre = nombre;

        public static DevicePlatform Android { get; } = new DevicePlatform("Android");
        public static DevicePlatform iOS { get; } = new DevicePlatform("iOS");

        public bool Equals(DevicePlatform other) => nombre == other.nombre;
        public override bool Equals(object obj) => obj is DevicePlatform otro && Equals(otro);
        public override int GetHashCode() => nombre?.GetHashCode() ?? 0;
        public override string ToString() => nombre;
        public static bool operator ==(DevicePlatform a, DevicePlatform b) => a.Equals(b);
        public static bool operator !=(DevicePlatform a, DevicePlatform b) => !a.Equals(b);
    }

    public static class DeviceInfo
    {
        /// <summary>
        /// Settable in this stub; in Xamarin.Essentials Platform is read-only and reports the
        /// running device.
        /// </summary>
        public static DevicePlatform Platform { get; set; } = DevicePlatform.Android;
    }

    public enum NetworkAccess { Unknown, None, Local, ConstrainedInternet, Internet }

    public enum ConnectionProfile { Unknown, Bluetooth, Cellular, Ethernet, WiFi }

    public class ConnectivityChangedEventArgs : EventArgs
    {
        public ConnectivityChangedEventArgs(NetworkAccess access, IEnumerable<ConnectionProfile> profiles)
        {
            NetworkAccess = access;
            ConnectionProfiles = profiles;
        }

        public NetworkAccess NetworkAccess { get; }
        public IEnumerable<ConnectionProfile> ConnectionProfiles { get; }
    }

    public static class Connectivity
    {
        static NetworkAccess acceso = NetworkAccess.Internet;

        public static event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;

        /// <summary>
        /// The device's state; setting it is the device losing or regaining its connection.
        /// </summary>
        public static NetworkAccess NetworkAccess
        {
            get => acceso;
            set
            {
                if (acceso == value)
                    return;
                acceso = value;
                var perfiles = value == NetworkAccess.None ? new ConnectionProfile[0] : new[] { ConnectionProfile.WiFi };
                ConnectivityChanged?.Invoke(null, new ConnectivityChangedEventArgs(value, perfiles));
            }
        }
    }

    public static class Launcher
    {
        public static Task OpenAsync(string uri) => OpenAsync(new Uri(uri));

        /// <summary>
        /// Only prints the address in this stub; Xamarin.Essentials hands it to the device to open,
        /// for example in a browser.
        /// </summary>
        public static Task OpenAsync(Uri uri)
        {
            Console.WriteLine("Abriendo: " + uri);
            return Task.CompletedTask;
        }
    }

    public readonly struct DisplayInfo
    {
        public DisplayInfo(double width, double height, double density)
        {
            Width = width;
            Height = height;
            Density = density;
        }

        public double Width { get; }
        public double Height { get; }
        public double Density { get; }
    }

    public static class DeviceDisplay
    {
        /// <summary>
        /// A fixed display in this stub, unlike Xamarin.Essentials, which reads the device: 1080 /
        /// 3 gives 360 units wide, the Small band of OnScreenSize.
        /// </summary>
        public static DisplayInfo MainDisplayInfo { get; } = new DisplayInfo(1080, 2400, 3);
    }

    public class FileResult
    {
        readonly string ruta;
        public FileResult(string ruta) => this.ruta = ruta;
        public string FullPath => ruta;
        public Task<Stream> OpenReadAsync() => Task.FromResult<Stream>(File.OpenRead(ruta));
    }

    public class FilePickerFileType
    {
        public static FilePickerFileType Images { get; } = new FilePickerFileType();
    }

    public class PickOptions
    {
        public FilePickerFileType FileTypes { get; set; }
        public string PickerTitle { get; set; }
    }

    public static class FilePicker
    {
        /// <summary>
        /// The stand-in device has no file picker to show, so the pick ends as a cancelled one.
        /// </summary>
        public static Task<FileResult> PickAsync(PickOptions options = null) => Task.FromResult<FileResult>(null);
    }

    public class FeatureNotSupportedException : NotSupportedException
    {
        public FeatureNotSupportedException(string message) : base(message) { }
    }

    public static class MediaPicker
    {
        public static Task<FileResult> CapturePhotoAsync() =>
            throw new FeatureNotSupportedException("This device has no camera.");
    }
}
