// Stand-in for Xamarin.Essentials Permissions: a request is a system dialog the phone's user answers; granted ones persist in the phone's data folder.
using System.Threading.Tasks;
using Plugins.Headless;

namespace Xamarin.Essentials
{
    public enum PermissionStatus { Unknown, Denied, Disabled, Granted, Restricted }

    public static class Permissions
    {
        public static Task<PermissionStatus> CheckStatusAsync<TPermission>() where TPermission : BasePermission, new() => new TPermission().CheckStatusAsync();
        public static Task<PermissionStatus> RequestAsync<TPermission>() where TPermission : BasePermission, new() => new TPermission().RequestAsync();

        public abstract class BasePermission
        {
            protected abstract string Group { get; }
            protected abstract string Question { get; }
            protected abstract string[] AndroidPermissions { get; }

            public virtual Task<PermissionStatus> CheckStatusAsync()
                => Task.FromResult(PhonePermissions.IsGranted(AndroidPermissions) ? PermissionStatus.Granted : PermissionStatus.Denied);

            public virtual async Task<PermissionStatus> RequestAsync()
                => await PhonePermissions.RequestAsync(Group, Question, AndroidPermissions).ConfigureAwait(false) ? PermissionStatus.Granted : PermissionStatus.Denied;
        }

        public class Camera : BasePermission { protected override string Group => "Camera"; protected override string Question => PhonePermissions.CameraQuestion; protected override string[] AndroidPermissions => PhonePermissions.Camera; }
        public class Phone : BasePermission { protected override string Group => "Phone"; protected override string Question => PhonePermissions.PhoneQuestion; protected override string[] AndroidPermissions => PhonePermissions.PhoneCalls; }
        public class Sms : BasePermission { protected override string Group => "SMS"; protected override string Question => PhonePermissions.SmsQuestion; protected override string[] AndroidPermissions => PhonePermissions.Sms; }
        public class StorageRead : BasePermission { protected override string Group => "Storage"; protected override string Question => PhonePermissions.StorageQuestion; protected override string[] AndroidPermissions => PhonePermissions.StorageRead; }
        public class StorageWrite : BasePermission { protected override string Group => "Storage"; protected override string Question => PhonePermissions.StorageQuestion; protected override string[] AndroidPermissions => PhonePermissions.StorageWrite; }
    }
}
