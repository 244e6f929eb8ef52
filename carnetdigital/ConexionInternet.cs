/*
 * Hooks a static handler to Xamarin.Essentials connectivity changes. Each ConnectivityTest call
 * adds one more subscription, so calling it twice runs the handler twice per change, and nothing
 * here removes it. The handler reads the new access level and the connection profiles on every
 * event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Essentials;

namespace carnetdigital
{
    public class ConexionInternet
    {
        public static void ConnectivityTest()
        {
            Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;
        }

        static void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            NetworkAccess access = e.NetworkAccess;
            IEnumerable<ConnectionProfile> profiles = e.ConnectionProfiles;

            switch (access)
            {
                case NetworkAccess.Internet:                
                    break;
                case NetworkAccess.ConstrainedInternet:                    
                    break;
                case NetworkAccess.Local:                    
                    break;
                case NetworkAccess.None:                    
                    break;
                case NetworkAccess.Unknown:                    
                    break;
                default:
                    break;
            }

            // ConnectionProfile is an enum, so on an empty profile list FirstOrDefault returns its
            // default value rather than null, and ToString does not throw.
            if (profiles.Contains(ConnectionProfile.WiFi))
            {
                profiles.FirstOrDefault().ToString();                
            }
            else
            {
                profiles.FirstOrDefault().ToString();
            }
        }   

        
    }
}
