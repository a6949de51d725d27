// The start: loads the level and plays it as a player would, making the pickups' and physics'
// calls, then prints what the screen shows.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

Level.Load();
LevelHowTO.I.GetLevelsData();
Level.Play(1.2f);

GameManager game = GameManager.I;
for (int i = 0; i < 3; i++)
{
    game.DeductCoins();
    game.AddScore(10);
}
game.DeductRings();
game.DeductRings();

// The first lamp, "Red", is on: the chassis crosses the stop line.
Collider chassis = GameObject.FindGameObjectWithTag("Chasis").GetComponent<BoxCollider>();
GameObject.Find("Stop Line").SendMessage("OnTriggerEnter", chassis);

GameObject.Find("Car").transform.position = new Vector3(0, 0, 50);
GameObject spot = GameObject.Find("Parking Spot");
spot.SendMessage("OnTriggerEnter", chassis);
MenuHandlerGameplay menus = MenuHandlerGameplay.Instance;
for (int i = 0; i < 100 && !menus.gamewinCanvas.activeSelf; i++)
{
    spot.SendMessage("OnTriggerStay", chassis);
    Level.Play(0.1f);
}
Level.Play(1f);

Console.WriteLine();
Console.WriteLine("Coins: " + menus.coinsNumberLabel.text);
Console.WriteLine("Rings: " + menus.ringsNumberLabel.text);
Console.WriteLine("Points: " + GameObject.Find("Points").GetComponent<Text>().text);
Console.WriteLine("Menu: " + new[] { menus.gameplayCanvas, menus.gamewinCanvas, menus.gameoverCanvas }.First(m => m.activeSelf).name);
Console.WriteLine("Total: " + menus.gamewinCanvas.GetComponentInChildren<Text>().text);
Console.WriteLine("Stars: " + PlayerPrefs.GetInt("Level1_currentLevelStars"));
Console.WriteLine("PlayerCoins: " + PlayerPrefs.GetInt("PlayerCoins"));
Console.WriteLine("unlockedLevelCount: " + PlayerPrefs.GetInt("unlockedLevelCount"));
