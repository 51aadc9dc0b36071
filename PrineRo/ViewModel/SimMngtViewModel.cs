/*
 * Asks the platform telephony service, through Xamarin.Forms DependencyService, whether the device
 * is dual-SIM and which SIMs it reports, and exposes the answers as bindable properties.
 * GetSimInfo refills the static SimList and turns its first two entries into display names,
 * showing "No Sim" for any empty or unavailable slot. GetIccid searches that same list, so it only
 * finds anything after GetSimInfo has run.
 */
using PrineRo.DataService;
using PrineRo.Interface;
using PrineRo.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace PrineRo.ViewModel
{
    public class SimMngtViewModel : PropertyNotifier
    {
        DataServices service;
        bool _isdual;
        string _SimOne;
        string _SimTwo;
        public SimMngtViewModel()
        {
            service = new DataServices(new RestClient());
        }
        /// <summary>
        /// Static, so every instance reads and replaces the same list; GetSimInfo reassigns it
        /// rather than filling it in place.
        /// </summary>
        public static List<DeviceInfo> SimList = new List<DeviceInfo>();
        public bool IsDual
        {
            get
            {
                return _isdual;
            }
            set
            {
                _isdual = value;
                OnPropertyChanged("IsDual");
            }
        }
        public string SimOneDisplayName
        {
            get
            {
                return _SimOne;
            }
            set
            {
                _SimOne = value;
                OnPropertyChanged("SimOneDisplayName");
            }
        }
        public string SimtwoDisplayName
        {
            get
            {
                return _SimTwo;
            }
            set
            {
                _SimTwo = value;
                OnPropertyChanged("SimtwoDisplayName");
            }
        }

        public async Task GetSimInfo()
        {
            SimList?.Clear();
            try
            {
                // If the platform call throws, the cleared list stays in place, so the switch sees
                // a count of zero and both slots show "No Sim"; a null result takes the else
                // branch instead.
                SimList = await DependencyService.Get<ITelePhoney>().SimCollecInfo();
            }
            catch (Exception) { }
            if (SimList != null)
            {
                try
                {
                    switch (SimList.Count)
                    {
                        case 1:
                            SimOneDisplayName = SimList[0].displayName;
                            SimtwoDisplayName = "No Sim";
                            break;
                        // A name containing "No service" anywhere becomes "No Sim"; a null
                        // displayName makes Contains throw, which the catch below turns into "No
                        // Sim" for both slots.
                        case 2:
                            SimOneDisplayName = SimList[0].displayName;
                            if (SimOneDisplayName == "No service  SIM 1")
                                SimOneDisplayName = "No Sim";
                            if (SimOneDisplayName.Contains("No service"))
                                SimOneDisplayName = "No Sim";
                            SimtwoDisplayName = SimList[1].displayName;
                            if (SimtwoDisplayName == "No service  SIM 2")
                                SimtwoDisplayName = "No Sim";
                            if (SimtwoDisplayName.Contains("No service"))
                                SimtwoDisplayName = "No Sim";
                            break;
                        // Zero entries, or three or more, count as no usable SIM.
                        default:
                            SimOneDisplayName = "No Sim";
                            SimtwoDisplayName = "No Sim";
                            break;
                    }
                }
                catch (Exception)
                {
                    SimOneDisplayName = "No Sim";
                    SimtwoDisplayName = "No Sim";
                }

            }
            else
            {
                SimOneDisplayName = "No Sim";
                SimtwoDisplayName = "No Sim";
            }
        }

        public bool CheckDual()
        {
            // When the platform call throws, IsDual keeps its earlier value and that value is
            // returned.
            try
            {
                if (DependencyService.Get<ITelePhoney>().CheckIsDual())
                {
                    IsDual = true;
                }
                else
                {
                    IsDual = false;
                }

            }
            catch (Exception) { }
            return IsDual;
        }
        public DeviceInfo GetIccid(string _displayname)
        {
            // Returns null when no entry has exactly this name; slots shown as "No Sim" keep their
            // original name in the list, so a lookup by "No Sim" won't return them.
            return SimList.FirstOrDefault(x => x.displayName == _displayname);
        }
    }
}
