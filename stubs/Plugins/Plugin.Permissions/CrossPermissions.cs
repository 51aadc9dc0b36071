// Stand-in for Plugin.Permissions (CrossPermissions.Current): a request is a system dialog the phone's user answers; granted ones persist in the phone's data folder.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Plugin.Permissions.Abstractions;
using Plugins.Headless;

namespace Plugin.Permissions.Abstractions
{
    public enum Permission { Unknown, Camera, Location, Phone, Sms, Storage }
    public enum PermissionStatus { Denied, Disabled, Granted, Restricted, Unknown }

    public interface IPermissions
    {
        Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission);
        Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions);
    }
}

namespace Plugin.Permissions
{
    public static class CrossPermissions
    {
        public static IPermissions Current => PermissionsImplementation.Current;
        public static bool IsSupported => true;
    }

    public partial class PermissionsImplementation : IPermissions
    {
        static readonly Lazy<PermissionsImplementation> _current = new Lazy<PermissionsImplementation>(() => new PermissionsImplementation());
        public static PermissionsImplementation Current => _current.Value;

        static (string group, string question, string[] names) Describe(Permission p)
        {
            switch (p)
            {
                case Permission.Camera: return ("Camera", PhonePermissions.CameraQuestion, PhonePermissions.Camera);
                case Permission.Location: return ("Location", PhonePermissions.LocationQuestion, PhonePermissions.Location);
                case Permission.Phone: return ("Phone", PhonePermissions.PhoneQuestion, PhonePermissions.PhoneCalls);
                case Permission.Sms: return ("SMS", PhonePermissions.SmsQuestion, PhonePermissions.Sms);
                case Permission.Storage: return ("Storage", PhonePermissions.StorageQuestion, new[] { PhonePermissions.StorageRead[0], PhonePermissions.StorageWrite[0] });
                default: return (null, null, new string[0]);
            }
        }

        public Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission)
            => Task.FromResult(PhonePermissions.IsGranted(Describe(permission).names) ? PermissionStatus.Granted : PermissionStatus.Denied);

        public async Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions)
        {
            var result = new Dictionary<Permission, PermissionStatus>();
            foreach (var p in permissions)
            {
                if (result.ContainsKey(p)) continue;
                var (group, question, names) = Describe(p);
                result[p] = await PhonePermissions.RequestAsync(group, question, names).ConfigureAwait(false) ? PermissionStatus.Granted : PermissionStatus.Denied;
            }
            return result;
        }
    }
}
