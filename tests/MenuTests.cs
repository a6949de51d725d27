/*
 * Checks two level scripts: VehicleList's five player cars, by name, after one frame, and
 * LevelHowTO's shown instructions, which must equal the copy it stores in PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void VehicleListLoadsTheFivePlayerCars()
    {
        Level.Load();
        Level.Play(0.1f);
        Assert.Equal(new[] { "SuperCar1", "SuperCar2", "SuperCar3", "SuperCar4", "SuperCar5" }, VehicleList.Instance.playerCars.Select(c => c.name));
    }

    [Fact]
    public void LevelInstructionsShownAreTheOnesSaved()
    {
        Level.Load();
        LevelHowTO.I.GetLevelsData();
        string shown = LevelHowTO.I.howTo.GetComponent<Text>().text;
        Assert.StartsWith("Race or drive through city.", shown);
        Assert.Equal(shown, PlayerPrefs.GetString("SelectedLevelHowToText"));
    }
}
