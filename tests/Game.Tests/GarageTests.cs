/*
 * Drives the garage through the GameRun harness from a fresh start. Each test first seeds the
 * player's data through the game's own managers: key money, unlocked skills and owned furniture.
 * It then taps through the title and stage map into the garage and checks two things: the text
 * dump that Screen returns, and the live UserInfo fields. Restart reloads the game, so any
 * assertion made after it proves the value was saved and not just displayed. Open reads the
 * "[open]" line of the dump. FindPiece reaches into the GarageManager's junk list for furniture
 * objects.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The garage from the start: skill levels and prices, upgrades and their refusals, choosing and buying a car, furniture.
public class GarageTests
{
    /// <summary>
    /// Reads the UserDataManager singleton on every access, so after game.Restart it returns the
    /// reloaded game's UserInfo rather than a stale reference.
    /// </summary>
    static UserInfo User { get { return MonoSingleton<UserDataManager>.instance._UserInfo; } }

    static string Open(string screen)
    {
        // Returns the first dump line starting with "[open]", which names the open pages and
        // popups; First throws when there is no such line, failing the test.
        return screen.Split('\n').First(l => l.StartsWith("[open]")).Trim();
    }

    // As the game's own code gives them: keys as the review reward does (LobbyPage), a skill as a clear unlocks it
    // (ClearPopup).
    static void GiveKeys(int keys)
    {
        // Keys are staged on the temporary key info, and RenewalUserKeyData then adds them to the
        // balance. That is why GiveKeys(49999) followed by GiveKeys(1) reaches exactly the 50000
        // needed for the toy car.
        MonoSingleton<GameInfoManager>.instance._TempUserKeyInfo._KeyMoney = keys;
        MonoSingleton<NetworkManager>.instance.RenewalUserKeyData(false);
    }

    static void Unlock(SKILLTYPE skill)
    {
        // Passing true, as the clear popup does, unlocks the skill; an unlocked skill's button has
        // no Cover/LockTxt line in the dump.
        MonoSingleton<NetworkManager>.instance.RenewalUserDataForSkill(skill, true);
    }

    // From the start to the garage through the stage map (a new player's prologue closed on the way).
    static void ToGarage(GameRun game)
    {
        // "run 3" gives the title time to load before its start button is tapped.
        game.Do("run 3", "tap TitlePage StageStart", "run 1");
        // The prologue appears only for a player who has not seen it, so it is closed only when
        // its scene is actually loaded.
        if (Host.Scenes.Contains("Prologue")) game.Do("tap ProloguePopup ClosePrologue");
        game.Do("tap LobbyPage OnGarage", "run 1");
    }

    // Magnet and bumper: the car turns to the part (the magnet by its own routine) and the skill buttons come back.
    [Fact]
    public void UpgradeSpendsThePriceRaisesTheLevelAndIsSaved()
    {
        using (GameRun game = new GameRun())
        {
            GiveKeys(1000);
            Unlock(SKILLTYPE.MAGNET);
            Unlock(SKILLTYPE.BUMPER);
            ToGarage(game);
            string garage = game.Screen();
            // The seeded 1000 keys show on the shop button. Unlocked Magnet starts at Lv 1 costing
            // 150, while still-locked Booster shows Lv 0, costs 100 and carries the LOCKED cover.
            Assert.Contains("MainMenu/Garage/ShopBtn/KeyText: 1000", garage);
            Assert.Contains("MainMenu/Garage/Magnet/level: Lv 1", garage);
            Assert.Contains("MainMenu/Garage/Magnet/Price: 150", garage);
            Assert.DoesNotContain("MainMenu/Garage/Magnet/Cover/LockTxt", garage);
            Assert.Contains("MainMenu/Garage/Booster/level: Lv 0", garage);
            Assert.Contains("MainMenu/Garage/Booster/Price: 100", garage);
            Assert.Contains("MainMenu/Garage/Booster/Cover/LockTxt: LOCKED", garage);

            // Tracks the expected balance across both upgrades: 1000 - 150 - 150 = 700, checked
            // again after the restart.
            int keys = 1000;
            foreach (string skill in new[] { "Magnet", "Bumper" })
            {
                game.Do("tap Garage SkillUpgrade " + skill, "run 0.5");
                Assert.Contains("GaragePopup(Clone)/UpgradeBtn/PriceText: 150", game.Screen());
                // The 3 s run lets the car finish turning to the part. After it the popup is gone
                // and the next level's price has risen from 150 to 250.
                game.Do("tap GaragePopup(Clone) SkillUpgrade", "run 3");
                keys -= 150;
                garage = game.Screen();
                Assert.DoesNotContain("GaragePopup(Clone)", garage);
                Assert.Contains("MainMenu/Garage/ShopBtn/KeyText: " + keys, garage);
                Assert.Contains("MainMenu/Garage/" + skill + "/Price: 250", garage);
                // Every collider in _BtnColliderList must be enabled again once the upgrade
                // animation ends; otherwise the garage's skill buttons would stay unresponsive.
                Assert.All(((GaragePage)Object.FindObjectOfType(typeof(GaragePage)))._BtnColliderList, c => Assert.True(c.enabled));
            }

            // Reloading proves both skills went from level 1 to 2 and that the 700 keys were
            // persisted.
            game.Restart();
            Assert.Equal(2, User._MagnetLevel);
            Assert.Equal(2, User._BumperLevel);
            Assert.Equal(700, User._KeyMoney);
        }
    }

    [Fact]
    public void UpgradeIsRefusedWithTooFewKeysOnALockedSkillAndAtTheTopLevel()
    {
        using (GameRun game = new GameRun())
        {
            // 149 keys is one short of the 150 price, so this upgrade must be refused.
            GiveKeys(149);
            Unlock(SKILLTYPE.BOOSTER);
            // Slow is written straight to level 10, and SetUserData stores it locally before the
            // garage loads; the later MAX LEVEL label shows 10 is the top level.
            User._SlowLevel = 10;
            User._IsSlow = false;
            MonoSingleton<LocalDatabase>.instance.SetUserData();
            ToGarage(game);

            game.Do("tap Garage SkillUpgrade Booster", "run 0.5");
            // With too few keys the NoUpgradePopup variant opens, yet tapping its upgrade button
            // still shows the not-enough-keys toast.
            Assert.Contains("NoUpgradePopup", Open(game.Screen()));
            game.Do("tap GaragePopup(Clone) SkillUpgrade");
            string refused = game.Screen();
            Assert.Contains("MainMenu/Garage/ToastPopup/ToastTxt_1: Not enough keys.", refused);
            // After the refusal the popup stays open, the Booster level stays at 1 and no key is
            // spent.
            Assert.Contains("GaragePopup(Clone)", refused);
            Assert.Equal(1, User._BoosterLevel);
            Assert.Equal(149, User._KeyMoney);

            game.Do("tap GaragePopup(Clone) ClosePopup", "run 1", "tap Garage SkillUpgrade Magnet");
            string locked = game.Screen();
            // Magnet was never unlocked in this test, so tapping it only shows the unlock toast
            // and opens no popup.
            Assert.Contains("MainMenu/Garage/ToastPopup/ToastTxt_1: Clear stage 10 to unlock.", locked);
            Assert.DoesNotContain("GaragePopup(Clone)", locked);

            game.Do("run 1", "tap Garage SkillUpgrade Slow", "run 0.5");
            string top = game.Screen();
            Assert.Contains("GaragePopup(Clone)/MaxLevel/MaxLevelTxt: MAX LEVEL", top);
            // At the top level the upgrade button is inactive, so the harness answers "no active
            // button" and the level stays 10.
            Assert.Contains("no active button", game.Do("tap GaragePopup(Clone) SkillUpgrade"));
            Assert.Equal(10, User._SlowLevel);
        }
    }

    [Fact]
    public void CarsAreChosenAndSavedAndTheToyCarIsBoughtForFiftyThousandKeys()
    {
        using (GameRun game = new GameRun())
        {
            // 49999 keys, one short of the toy car's 50000.
            GiveKeys(49999);
            ToGarage(game);
            // NextCarBtn shows the toy car; because it is not owned yet, its select button cannot
            // be tapped.
            game.Do("tap Garage NextCarBtn");
            Assert.Contains("no active button", game.Do("tap Garage SelectMyCarBtn 1"));
            game.Do("tap Garage BuyCarReady", "run 0.5", "tap NewCarPPopup(Clone) OnPurchase");
            string refused = game.Screen();
            Assert.Contains("MainMenu/Garage/ToastPopup/ToastTxt_1: Not enough keys.", refused);
            // After the refused purchase the buy popup remains open with its YES button still
            // showing.
            Assert.Contains("NewCarPPopup(Clone)/YesBtn/YesBtnTxt: YES", refused);
            Assert.False(User._IsBuyToyCar);

            game.Do("tap NewCarPPopup(Clone) ExitPopup");
            // The popup is closed first so BuyCarReady can open it fresh; the extra key makes
            // 50000, and buying leaves exactly 0.
            GiveKeys(1);
            game.Do("tap Garage BuyCarReady", "run 0.5", "tap NewCarPPopup(Clone) OnPurchase", "run 1");
            string bought = game.Screen();
            Assert.DoesNotContain("NewCarPPopup(Clone)", bought);
            Assert.Contains("MainMenu/Garage/ShopBtn/KeyText: 0", bought);
            Assert.True(User._IsBuyToyCar);

            // Selection index 1 is the toy car; the restart shows the choice, ownership and 0-key
            // balance were all saved.
            game.Do("tap Garage SelectMyCarBtn 1");
            Assert.Equal((int)CarNum.TOY_CAR, User._CurCarNum);
            game.Restart();
            Assert.Equal((int)CarNum.TOY_CAR, User._CurCarNum);
            Assert.True(User._IsBuyToyCar);
            Assert.Equal(0, User._KeyMoney);

            ToGarage(game);
            // PrevCarBtn returns to the basic car at selection index 0.
            game.Do("tap Garage PrevCarBtn", "tap Garage SelectMyCarBtn 0");
            Assert.Equal((int)CarNum.BASIC_CAR, User._CurCarNum);
        }
    }

    // The second visit comes from the infinite page, where the garage's back button returns.
    [Fact]
    public void AnOwnedFurniturePieceDropsInOnceThenStandsInPlace()
    {
        using (GameRun game = new GameRun())
        {
            // Marks the door as owned through the user data manager before the garage is ever
            // opened.
            MonoSingleton<UserDataManager>.instance.RenewalUserInfoForFurniture(GARAGE_FURNITURE.DOOR);
            ToGarage(game);
            GameObject door = FindPiece("DOOR");
            // On this first visit the door is still hidden even though _IsShowDoor is already set;
            // it appears during the next runs.
            Assert.False(door.activeSelf);
            Assert.True(User._IsShowDoor);
            // Samples the door's height every 0.1 s for 1.5 s while it is active. A peak between 5
            // and 10 that ends at 0 shows it dropped in from above.
            float highest = 0f;
            for (int i = 0; i < 15; i++)
            {
                game.Do("run 0.1");
                if (door.activeSelf) highest = Mathf.Max(highest, door.transform.localPosition.y);
            }
            Assert.InRange(highest, 5f, 10f);
            Assert.Equal(0f, door.transform.localPosition.y);
            // Landing leaves the twinkle effect instance parented under the door.
            Assert.NotNull(door.transform.Find("eff_Furniture_twinkle(Clone)"));

            game.Restart();
            Assert.True(User._IsShowDoor);
            // The second visit enters from the infinite page. There the door is already active at
            // height 0, so it does not drop a second time.
            game.Do("run 3", "tap TitlePage InfinityStart", "run 1", "tap MainMenu OnGaragePage", "run 1");
            door = FindPiece("DOOR");
            Assert.True(door.activeSelf);
            Assert.Equal(0f, door.transform.localPosition.y);
            game.Do("tap Garage OnBackPage", "run 1");
            // The back button returns to the page the garage was entered from, here the
            // InfinitePage.
            Assert.Equal("[open] InfinitePage", Open(game.Screen()));
        }
    }

    static GameObject FindPiece(string name)
    {
        // First throws when no junk object has this name, failing the test rather than returning
        // null.
        return ((GarageManager)Object.FindObjectOfType(typeof(GarageManager)))._LJunk.First(j => j.name == name);
    }
}
