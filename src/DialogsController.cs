/*
 * Picks a random line for the mascot from a fixed static table that holds two lines for every
 * dialog type except None.
 */
using System.Collections.Generic;
using ClickerCore.Model;
using UnityEngine;

/// <summary>
/// The mascot's lines: a random one of the asked type.
/// </summary>
public class DialogsController : MonoBehaviour
{
    public string Say(DialogType dialogType)
    {
        // DialogType.None has no entry, so asking for it throws KeyNotFoundException.
        string[] lines = dialogs[dialogType];
        // The int Range excludes its upper bound, so with two lines the index is 0 or 1.
        return lines[Random.Range(0, lines.Length)];
    }

    private static readonly Dictionary<DialogType, string[]> dialogs = new Dictionary<DialogType, string[]>
    {
        { DialogType.GeneralOpening, new[] { "Welcome back, general!", "The general is waiting for orders." } },
        { DialogType.Opponents, new[] { "Enemies hold this place. Send the soldiers!", "We must clear them out first." } },
        { DialogType.Fighting, new[] { "Fight on!", "Keep tapping, they are falling!" } },
        { DialogType.NotBuilded, new[] { "Nothing stands here yet. Let's build!", "This place needs rebuilding." } },
        { DialogType.Tappers, new[] { "More taps, more coins!", "Train your tappers." } },
        { DialogType.Soldiers, new[] { "Stronger soldiers bring more gold.", "Upgrade the soldiers." } },
        { DialogType.Gym, new[] { "Research multiplies everything.", "The gym makes us stronger." } },
        { DialogType.Achievements, new[] { "Look at all we have done!", "More medals to win." } },
        { DialogType.Fireman, new[] { "The firemen keep the city safe.", "Blessed are the brave." } },
        { DialogType.Townhall, new[] { "Gems bring prestige.", "The town hall wants gems." } },
        { DialogType.DoubleCoins, new[] { "Double coins! Hurry!", "Everything pays twice now!" } }
    };
}
