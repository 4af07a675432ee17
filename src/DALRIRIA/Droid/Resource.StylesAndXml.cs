#pragma warning disable 1591

namespace DalriRia.Droid {
    public partial class Resource {
        /// <summary>Style resources.</summary>
        public partial class Style {
            /// <summary>
            /// The runtime runs this once, before the first access to a non-constant static member
            /// of Style, so the id refresh comes before such a member is read.
            /// </summary>
            static Style() {
                // This asks Xamarin.Android to update the resource id values held in fields.
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            /// <summary>
            /// A private constructor keeps the class from being created, so it only groups resource
            /// ids.
            /// </summary>
            private Style() {
            }
        }
        
        /// <summary>Resource for the XML folder.</summary>
        public class Xml {
            /// <summary>profile for the htc*htc_mecha device.</summary>
            public const int cwac_camera_profile_htc_htc_mecha = 2131165184;
            
            /// <summary>profile for the htc*htc_m7 device.</summary>
            public const int cwac_camera_profile_htc_m7 = 2131165185;
            
            /// <summary>profile for the motorola*xt910_rtanz device.</summary>
            public const int cwac_camera_profile_motorola_xt910_rtanz = 2131165186;
            
            /// <summary>profile for the samsung*corsicadd device.</summary>
            public const int cwac_camera_profile_samsung_corsicadd = 2131165187;
            
            /// <summary>profile for the samsung*d2att device.</summary>
            public const int cwac_camera_profile_samsung_d2att = 2131165188;
            
            /// <summary>profile for the samsung*d2spr device.</summary>
            public const int cwac_camera_profile_samsung_d2spr = 2131165189;
            
            /// <summary>profile for the samsung*d2tmo device.</summary>
            public const int cwac_camera_profile_samsung_d2tmo = 2131165190;
            
            /// <summary>profile for the samsung*d2uc device.</summary>
            public const int cwac_camera_profile_samsung_d2uc = 2131165191;
            
            /// <summary>profile for the samsung*d2vzw device.</summary>
            public const int cwac_camera_profile_samsung_d2vzw = 2131165192;
            
            /// <summary>profile for the samsung*gd1wifiue device.</summary>
            public const int cwac_camera_profile_samsung_gd1wifiue = 2131165193;
            
            /// <summary>profile for the samsung*ja3gxx device.</summary>
            public const int cwac_camera_profile_samsung_ja3gxx = 2131165194;
            
            /// <summary>profile for the samsung*jflteuc device.</summary>
            public const int cwac_camera_profile_samsung_jflteuc = 2131165195;
            
            /// <summary>profile for the samsung*kyleproxx device.</summary>
            public const int cwac_camera_profile_samsung_kyleproxx = 2131165196;
            
            /// <summary>profile for the samsung*m0xx device.</summary>
            public const int cwac_camera_profile_samsung_m0xx = 2131165197;
            
            /// <summary>profile for the samsung*m3xx device.</summary>
            public const int cwac_camera_profile_samsung_m3xx = 2131165198;
            
            /// <summary>profile for the samsung*yakju device.</summary>
            public const int cwac_camera_profile_samsung_yakju = 2131165199;
            
            /// <summary>res/xml/file_paths.xml</summary>
            public const int file_paths = 2131165200;
            
            /// <summary>res/xml/xamarin_essentials_fileprovider_file_paths.xml</summary>
            public const int xamarin_essentials_fileprovider_file_paths = 2131165201;
            
            /// <summary>
            /// Constants in Xml are copied into calling code when it compiles, so reading one never
            /// triggers this static constructor, and no runtime refresh can change a value already
            /// copied.
            /// </summary>
            static Xml() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            /// <summary>
            /// A private constructor keeps the class from being created, so it only groups XML
            /// resource ids.
            /// </summary>
            private Xml() {
            }
        }
    }
}
#pragma warning restore 1591
