using System.Collections.Generic;
using Analytics;

/// <summary>
/// Sends the game's tracking events to the analytics service.
/// </summary>
public static class AnalyticsHelper
{
    public static void OnPurchaseHandler(string _id, bool _withCoins)
    {
        AnalyticsService.LogEvent("purchase", new Dictionary<string, object> {
            { "id", _id },
            { "withCoins", _withCoins }
        });
    }

    /// <summary>
    /// The animal may be null: an outdoor game starts at a drop point and finds its animal later.
    /// </summary>
    public static void TrackPetToys(Animal _animal, string _item, string _place)
    {
        AnalyticsService.LogEvent("pet_toys", new Dictionary<string, object> {
            { "animal", _animal != null ? _animal.props.properties.animalType.ToString() : AnimalType.None.ToString() },
            { "item", _item },
            { "place", _place }
        });
    }
}
