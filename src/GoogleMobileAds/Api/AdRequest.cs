using UnityEngine;

namespace GoogleMobileAds.Api
{
    // Ad Gender information.
    public enum Gender
    {
        // Unknown gender.
        Unknown,

        // Male gender.
        Male,

        // Female gender.
        Female
    }

    // Options for native ads that use a custom native template.
    public enum NativeAdType
    {
        // A custom native ad format.
        CustomTemplate,
    }
}
