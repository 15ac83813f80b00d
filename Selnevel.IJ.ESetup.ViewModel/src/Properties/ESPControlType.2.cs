/*
 * Keys for ESP screen text; with no Empty member, the default is ESP_TITLE.
 */
namespace Selnevel.IJ.ESetup.ViewModel.Properties
{
    public enum ESPControlType
    {
        ESP_TITLE = 0,
        ESP_MESSAGE,
        ESP_FOOTER,
        ESP_AGREEBTN,
        ESP_DISAGREEBTN
    }
}
