/*
 * Each method pairs an event name with a dictionary of named parameters and hands both to
 * AnalyticsService.LogEvent.
 */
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
    /// The animal parameter is the enum name of the animal's type, such as Dog.
    /// </summary>
    public static void TrackPetToys(Animal _animal, string _item, string _place)
    {
        AnalyticsService.LogEvent("pet_toys", new Dictionary<string, object> {
            { "animal", _animal.props.properties.animalType.ToString() },
            { "item", _item },
            { "place", _place }
        });
    }
}
