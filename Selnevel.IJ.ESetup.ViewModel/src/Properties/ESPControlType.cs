/*
 * Names the parts of an ESP screen, from title to disagree button.
 */
namespace Selnevel.IJ.ESetup.ViewModel.Properties
{
    /// <summary>
    /// ESP Parts Type
    /// </summary>
    public enum ESPControlType
    {
        ESP_TITLE, ESP_MESSAGE, ESP_FOOTER, ESP_AGREEBTN, ESP_DISAGREEBTN
    }
}
