// Stand-in for the Google Mobile Ads plug-in's types (not its code): ad sizes and positions by name.
namespace GoogleMobileAds.Api {
    public class AdSize {
        public static readonly AdSize SmartBanner = new AdSize("SmartBanner");
        public static readonly AdSize MediumRectangle = new AdSize("MediumRectangle");
        readonly string name;
        AdSize(string name) { this.name = name; }
        public override string ToString() { return name; }
    }

    public enum AdPosition { TopLeft }
}
