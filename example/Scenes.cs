// The scenes Menu, Port and Deck and their prefabs, built from the game's own classes with every
// field the scripts read set, as Unity's scene files would. Art is blank placeholder sprites.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Assets.Scripts.Game;
using Assets.Scripts.Game.Mode;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Example
{
    /// <summary>
    /// Builds the three scenes and their prefabs in code. Register stores the story dialog under
    /// Prefabs/Helper, then adds Menu and two match scenes, Port and Deck, which share Match and
    /// differ in mode and story name, Deck also getting water. Each builder creates objects through
    /// the small helpers at the end, adds the game's components and fills their fields: public ones
    /// directly, private serialized ones by name through Set. Buttons get the managers' own methods
    /// as onClick listeners, so the console's click runs the code a tap would; sprites are blank
    /// named placeholders.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// Upgrade rows in id order: the row built from index 0 calls Upgrade(0) and becomes DMG,
        /// through to Steering at 4, which becomes sterlings.
        /// </summary>
        static readonly string[] stats = { "Damage", "Engine", "HP", "Protection", "Steering" };
        /// <summary>
        /// Steering buttons pass their position plus one: Wheel 1, Tilt 2, Buttons 3.
        /// </summary>
        static readonly string[] steering = { "Wheel", "Tilt", "Buttons" };

        public static void Register()
        {
            Helper();
            Host.AddScene("Menu", Menu);
            Host.AddScene("Port", () => Match(ModeType.Bomb, StoryManager.SName.port));
            Host.AddScene("Deck", () => Match(ModeType.Airplane, StoryManager.SName.deck));
        }

        static void Menu()
        {
            // The steering buttons below reach this object through PlayerData.instance when
            // pressed.
            new GameObject("PlayerData", typeof(PlayerData));
            var menu = new GameObject("MenuManager").AddComponent<MenuManager>();
            menu.audioManagerMenu = Sounds();
            // Both cameras are children of this pivot, so turning it carries them; the garage
            // camera starts inactive.
            var rotation = new GameObject("CameraPivot").AddComponent<CameraRotation>();
            rotation.speed = 30;
            menu.mainCamera = Obj("MainCamera", rotation.transform);
            menu.garageCamera = Obj("GarageCamera", rotation.transform, false);
            Transform canvas = Ui("Canvas", null).transform;
            // Only MainMenu among these panels starts active.
            GameObject main = Ui("MainMenu", canvas), maps = Ui("Maps", canvas, false), levels = Ui("Levels", canvas, false);
            GameObject garage = Ui("Garage", canvas, false), achievements = Ui("AchievementsMenu", canvas, false);
            menu.LoadingImage = Picture(canvas, "Loading").gameObject;
            menu.LoadingImage.SetActive(false);
            var story = new GameObject("StoryManager").AddComponent<StoryManager>();
            Portraits(story, StoryManager.SName.menu);

            // One sprite per Class button below, in class order derby, monster, truck.
            menu.carSprites = new[] { Art("derby"), Art("monster"), Art("truck") };
            menu.CarnameInMaps = Label(main.transform, "ClassName", "Thrasher Truck");
            menu.carImageinMaps = Picture(main.transform, "ClassImage");
            for (int i = 0; i < 3; i++)
            {
                // Each button needs its own copy: a lambda capturing i would read it after the
                // loop, so every Class button would pass 3.
                int type = i;
                Press(main.transform, "Class" + i, () => menu.SetCarType(type));
            }
            var choise = maps.AddComponent<CarsChoise>();
            Press(main.transform, "Career", () => { choise.OpenLevels(); main.SetActive(false); maps.SetActive(true); });
            Press(main.transform, "Random", menu.RandomMission);
            Press(main.transform, "Solo", menu.SetSoloMissions);
            // The garage's Back runs the mirror steps: hides the garage, OnGarageCam(false),
            // InGarage(false), then shows MainMenu.
            Press(main.transform, "Garage", () => { main.SetActive(false); menu.ActivateGarage(false); rotation.InGarage(true); });
            var achievementsManager = ScriptableObject.CreateInstance<AchievementsManager>();
            Press(main.transform, "Achievements", () => { main.SetActive(false); achievements.SetActive(true); achievementsManager.RefreshAchivments(); });
            for (int i = 1; i <= 3; i++)
            {
                int type = i;
                // Here the type goes to PlayerData; in a match the same names call
                // SpawnManager.SetStereringType.
                Press(main.transform, steering[i - 1], () => PlayerData.instance.SetSteeringType(type));
            }

            // Two arena buttons, pack 0 and 1; each hides Maps and calls SelectMap with its pack.
            // Under each, ImageMask holds ImageLock as child 0 and ImageBG as child 1.
            choise.chapters = new GameObject[2];
            for (int i = 0; i < 2; i++)
            {
                int pack = i;
                GameObject chapter = Press(maps.transform, "Arena" + i, () => { maps.SetActive(false); menu.SelectMap(pack); }).gameObject;
                Transform mask = Ui("ImageMask", chapter.transform).transform;
                Picture(mask, "ImageLock");
                Picture(mask, "ImageBG");
                choise.chapters[i] = chapter;
            }
            Back(maps, main);

            // levelButtons starts empty, beside the template and Content parent set below.
            var packMenu = levels.AddComponent<LevelPackMenu>();
            menu.levelPackMenu = packMenu;
            packMenu.levelButtons = new List<GameObject>();
            packMenu.levelCovers = new List<Sprite> { Art("cover0"), Art("cover1") };
            menu.CarNameInLevels = Label(levels.transform, "LevelsClassName", "Thrasher Truck");
            menu.carimageInLevels = Picture(levels.transform, "LevelsClassImage");
            menu.MapNameInLevels = Label(levels.transform, "ArenaName");
            menu.mapInLevelsImage = Picture(levels.transform, "ArenaImage");
            menu.map0 = Art("map0");
            menu.map1 = Art("map1");
            packMenu.levelButtonParent = Ui("Content", levels.transform).transform;
            Back(levels, main);
            // The level-button template: its click runs CkickLevelButton, then tells the pivot it
            // is in the garage, in that order. It carries TapbuttonSkr itself because Press
            // doesn't build it; its Mask holds Cover, Lock and ImageCar.
            var level = new GameObject("Level", typeof(Button), typeof(LevelButton), typeof(TapbuttonSkr));
            level.GetComponent<Button>().onClick.AddListener(level.GetComponent<LevelButton>().CkickLevelButton);
            level.GetComponent<Button>().onClick.AddListener(() => rotation.InGarage(true));
            Label(level.transform, "Text");
            Transform cover = Picture(level.transform, "Mask").transform;
            Picture(cover, "Cover");
            Picture(cover, "Lock");
            Picture(cover, "ImageCar");
            packMenu.levelButtonPrefab = Host.Prefab(level);

            // GarageManager and UpgradeManager each hold a reference to the other.
            var garageManager = menu.garageManager = new GameObject("GarageManager").AddComponent<GarageManager>();
            var upgrades = garageManager.upgradeManager = new GameObject("UpgradeManager").AddComponent<UpgradeManager>();
            upgrades.garageManager = garageManager;
            garageManager.storyManager = story;
            garageManager.garageCanvas = garage;
            garageManager.GoldText = Label(garage.transform, "Gold");
            // The earn button's moneyText is the same Gold label the garage shows.
            var earn = Press(garage.transform, "Earn").gameObject.AddComponent<EarnButton>();
            earn.moneyText = garageManager.GoldText;
            earn.rewardText = Label(earn.transform, "EarnReward", "+1100");
            garageManager.CarClassText = Label(garage.transform, "Class");
            garageManager.CarClassButtonLeft = Press(garage.transform, "ClassLeft", () => garageManager.ShowNextClass(false)).gameObject;
            garageManager.CarClassButtonRight = Press(garage.transform, "ClassRight", () => garageManager.ShowNextClass(true)).gameObject;
            // Both car arrows call OnRightCarButton: false for left, true for right.
            garageManager.leftCarButton = Press(garage.transform, "CarLeft", () => garageManager.OnRightCarButton(false)).gameObject;
            garageManager.rigthCarButton = Press(garage.transform, "CarRight", () => garageManager.OnRightCarButton(true)).gameObject;
            garageManager.DownText = Label(garage.transform, "Info");
            garageManager.coinImage = Picture(garage.transform, "Coin").gameObject;
            garageManager.BuyButtonButton = Press(garage.transform, "Buy", garageManager.OnBuyButton);
            // BuyButton is the object of BuyButtonButton, not a second button.
            garageManager.BuyButton = garageManager.BuyButtonButton.gameObject;
            garageManager.BuyButtonText = Label(garageManager.BuyButton.transform, "BuyText");
            // One row per stat, its id the index in stats: UpHP calls Upgrade(2). The tuple after
            // it fills the five manager fields in that same order, so the two orders must match.
            ParamHolder[] rows = stats.Select((stat, id) =>
            {
                var row = Ui(stat, garage.transform).AddComponent<ParamHolder>();
                row.paramNowText = Label(row.transform, stat + "Value");
                row.toUPparam = Label(row.transform, stat + "Plus");
                row.priseToUP = Label(row.transform, stat + "Price");
                row.UpButton = Press(row.transform, "Up" + stat, () => upgrades.Upgrade(id)).gameObject;
                return row;
            }).ToArray();
            (upgrades.DMG, upgrades.engene, upgrades.HP, upgrades.protect, upgrades.sterlings) = (rows[0], rows[1], rows[2], rows[3], rows[4]);
            Button kits = Press(garage.transform, "BodyKits", garageManager.SetBodyKitMenu);
            garageManager.bodyKitButtonText = Label(kits.transform, "BodyKitsText", "Body kits");
            GameObject kitMenu = garageManager.bodyKitCanvas = Ui("BodyKitMenu", garage.transform, false);
            // Slot buttons pass 0, 1 and 2 for Front, Sills and Rear.
            string[] slots = { "Front", "Sills", "Rear" };
            for (int i = 0; i < 3; i++)
            {
                int id = i;
                Press(kitMenu.transform, slots[i], () => upgrades.BodyKitsShoiseButton(id));
            }
            upgrades.downImage = new Image[3];
            upgrades.downTexts = new Text[3];
            // Three kit cards, each with its own Image and price label at the same index; card 1
            // calls UpgradeBodyKitDown(1).
            for (int i = 0; i < 3; i++)
            {
                int id = i;
                Button card = Press(kitMenu.transform, "Kit" + i, () => upgrades.UpgradeBodyKitDown(id));
                upgrades.downImage[i] = card.gameObject.AddComponent<Image>();
                upgrades.downTexts[i] = Label(card.transform, "KitPrice" + i);
            }
            // Three sprites per slot, one for each card above.
            upgrades.frontBampers = new[] { Art("front1"), Art("front2"), Art("front3") };
            upgrades.porogi = new[] { Art("sills1"), Art("sills2"), Art("sills3") };
            upgrades.rearBampers = new[] { Art("rear1"), Art("rear2"), Art("rear3") };
            Press(garage.transform, "Back", () => { garage.SetActive(false); menu.OnGarageCam(false); rotation.InGarage(false); main.SetActive(true); });
            Transform models = new GameObject("GarageModels").transform;
            // One CarsInScnens per CarClass, holding every CarType whose name Class sorts into it.
            // Each model is an inactive child of GarageModels with its own kit and self pointing
            // at its own object; a type whose name starts with monster lands in monsterTrack.
            garageManager.carsInScene = Enum.GetValues<CarClass>().Select(carClass => new CarsInScnens
            {
                carClass = carClass,
                cars = Enum.GetValues<CarType>().Where(type => Class(type.ToString()) == carClass).Select(type =>
                {
                    var model = Obj(type.ToString(), models, false).AddComponent<CarInMenu>();
                    model.self = model.gameObject;
                    model.carType = type;
                    model.ditalsHolder = Kit(model.gameObject);
                    return model;
                }).ToArray(),
            }).ToList();

            // One button per AchiveEnum value in enum order, Achievement0 upward; its row's text
            // sits on the button itself and a click calls TakeReward.
            achievementsManager.AhiveInMenu = Enum.GetValues<AchiveEnum>().Select((a, i) =>
            {
                Button button = Press(achievements.transform, "Achievement" + i);
                var row = button.gameObject.AddComponent<AhiveInMenu>();
                row.text = button.gameObject.AddComponent<Text>();
                button.onClick.AddListener(row.TakeReward);
                return row;
            }).ToArray();
            Back(achievements, main);
        }

        static void Match(ModeType mode, StoryManager.SName storyName)
        {
            var game = new GameObject("GameManager").AddComponent<GameManager>();
            game.audioManagerMenu = Sounds();
            Transform canvas = Ui("Canvas", null).transform;
            game.damageMulnipl = 0.01f;
            game.nameStrings = new[] { "Grinder", "Rusty", "Crusher", "Hammer", "Bolt", "Diesel", "Tank", "Viper", "Scrap", "Blaze", "Rhino", "Ghost" };
            game.playerHPBar = Bar(canvas, "HP");
            // Nine bot bars, Bot1 to Bot9; the sliders, their objects and their name labels share
            // one index across the three arrays.
            game.enemiSlidersSliders = Enumerable.Range(1, 9).Select(i => Bar(canvas, "Bot" + i)).ToArray();
            game.enemiSliders = game.enemiSlidersSliders.Select(s => s.gameObject).ToArray();
            game.enemyTexts = game.enemiSlidersSliders.Select(s => Label(s.transform, s.name + "Name")).ToArray();
            game.CarElementsHolder = new GameObject("Wreckage");
            game.RCCcam = new GameObject("Camera").AddComponent<RCCCarCamera>();
            game.RCCcamGO = game.RCCcam.gameObject;
            var spawn = game.spawnManagerScript = new GameObject("SpawnManager").AddComponent<SpawnManager>();
            // The pause menu starts hidden; Pause opens it and Resume closes it.
            game.pauseMenu = Ui("PauseMenu", canvas, false);
            game.pauseMenu.AddComponent<PauseGUI>();
            game.pauseButton = Press(canvas, "Pause", () => game.pauseMenu.SetActive(true)).gameObject;
            Press(game.pauseMenu.transform, "Resume", () => game.pauseMenu.SetActive(false));
            for (int i = 1; i <= 3; i++)
            {
                int type = i;
                Press(game.pauseMenu.transform, steering[i - 1], () => spawn.SetStereringType(type));
            }
            Press(game.pauseMenu.transform, "KillAllBots", game.KillAllbots);
            game.winMenu = EndScreen(canvas, "WinScreen", true);
            game.loseMenu = EndScreen(canvas, "LoseScreen", false);
            game.LoardingImage = Picture(canvas, "Loading").gameObject;
            game.LoardingImage.SetActive(false);

            // The wheel starts shown, the left and right buttons hidden.
            spawn.whell = Press(canvas, "SteeringWheel").gameObject;
            spawn.LB = Press(canvas, "LeftButton").gameObject;
            spawn.RB = Press(canvas, "RightButton").gameObject;
            spawn.LB.SetActive(false);
            spawn.RB.SetActive(false);
            // Ten points on a circle of radius 30, 36° apart, each turned 180° from its bearing so
            // it faces the centre: point 0 sits at (0, 0, 30) facing -z; point 1 at about (17.6,
            // 0, 24.3) with heading 216°.
            spawn.spawnPoints = Enumerable.Range(0, 10).Select(i =>
            {
                Transform point = new GameObject("Spawn" + i).transform;
                point.position = Quaternion.Euler(0, 36 * i, 0) * Vector3.forward * 30;
                point.rotation = Quaternion.Euler(0, 36 * i + 180, 0);
                return point;
            }).ToArray();
            // One truck prefab per CarNameEbobo value; Bots picks enemy prefabs from the same list
            // by name prefix, so each model is both a player choice and an enemy of its class.
            spawn.playerPrefabs = Enum.GetValues<CarNameEbobo>().Select(Car).ToArray();
            GameObject[] Bots(CarClass carClass) => spawn.playerPrefabs.Where(c => Class(c.name) == carClass).Select(c => c.gameObject).ToArray();
            spawn.enemyDemolichPrefabs = Bots(CarClass.derbu);
            spawn.enemyMonsterTrackprefabs = Bots(CarClass.monsterTrack);
            spawn.enemyTrackPrefabs = Bots(CarClass.tracks);

            var tack = game.tackManager = new GameObject("TackManager").AddComponent<TackManager>();
            tack.CurrentModeMap = mode;
            // Ten career levels: upgrades i/4, kits i/3 capped at 3, reward 500 + 250i, so level 9
            // gives 2, 3 and 2750. Twenty random levels: i/7, i/5 capped at 3, 400 + 100i, so
            // level 19 gives 2, 3 and 2300.
            tack.carrerlevels = Enumerable.Range(0, 10).Select(i => new LevelSetup { upgradesLevel = i / 4, bodyKitsLevel = Math.Min(3, i / 3), reward = 500 + 250 * i }).ToArray();
            tack.randomlevels = Enumerable.Range(0, 20).Select(i => new LevelSetup { upgradesLevel = i / 7, bodyKitsLevel = Math.Min(3, i / 5), reward = 400 + 100 * i }).ToArray();

            // Both mode components share one object with ManagerMode, which holds a reference to
            // each.
            var modes = new GameObject("ManagerMode");
            game.ManagerMode = modes.AddComponent<ManagerMode>();
            game.ManagerMode.BombMode = modes.AddComponent<ModeBomb>();
            game.ManagerMode.AirplaneMode = modes.AddComponent<ModeAirplane>();
            // The bomb gets an inactive Boom particle child in its private _boom, and the whole
            // bomb then becomes BombMode's prefab.
            var bomb = new GameObject("Bomb").AddComponent<Bomb>();
            Set(bomb, "_boom", Obj("Boom", bomb.transform, false).AddComponent<ParticleSystem>());
            Set(game.ManagerMode.BombMode, "_bombPrf", Host.Prefab(bomb));
            Set(game.ManagerMode.AirplaneMode, "_airplanePrf", Jet());

            // Six inactive debris pieces, each with a Rigidbody at the same index in elementsRB.
            var debris = game.elementManagerScript = new GameObject("Debris").AddComponent<ElementsManagaer>();
            debris.speed = 300;
            debris.elementMass = Enumerable.Range(0, 6).Select(i => Obj("Piece" + i, debris.transform, false)).ToArray();
            debris.elementsRB = debris.elementMass.Select(piece => piece.AddComponent<Rigidbody>()).ToArray();

            game.storyManager = new GameObject("StoryManager").AddComponent<StoryManager>();
            Portraits(game.storyManager, storyName);
            // Only the airplane match gets a water trigger; it is what the console's drown command
            // touches.
            if (mode == ModeType.Airplane)
                new GameObject("Water", typeof(Collider), typeof(WaterCollider)).GetComponent<Collider>().isTrigger = true;
        }

        /// <summary>A truck: body tagged CarBody, its kit, an attack trigger in front and a name label.</summary>
        static CarHP Car(CarNameEbobo model)
        {
            // The parts CarHP.StartCar looks up on its own object, the kit and the controller, sit
            // on this root, while PlayerAttak is on a child, found with GetComponentInChildren.
            // This root collider is the one Ram and Touch pass in.
            var car = new GameObject(model.ToString(), typeof(Collider), typeof(Rigidbody)) { tag = "CarBody" };
            var hp = car.AddComponent<CarHP>();
            hp.carNameEbobo = model;
            Kit(car);
            car.AddComponent<RCCCarControllerV2>();
            car.AddComponent<kostilBody>().SelfRigidbody = car.GetComponent<Rigidbody>();
            // The attack child is a trigger; its PlayerAttak points back at the root car.
            GameObject attack = Obj("Attack", car.transform);
            attack.AddComponent<Collider>().isTrigger = true;
            attack.AddComponent<PlayerAttak>().selfGO = car;
            // The label's Text becomes nameText, which CarHP.SetName writes; NameRotate sits
            // beside it.
            GameObject label = Obj("Label", car.transform);
            hp.nameText = label.AddComponent<Text>();
            label.AddComponent<NameRotate>();
            return Host.Prefab(hp);
        }

        /// <summary>Three kit pieces a side, hidden until fitted.</summary>
        static DitalsHolder Kit(GameObject car)
        {
            var holder = car.AddComponent<DitalsHolder>();
            (GameObject[], Collider[]) Side(string side)
            {
                // Makes three inactive children named like Left1 to Left3, each with a trigger
                // collider; pieces and colliders come back in the same order, so index 2 of
                // LBumper pairs with index 2 of LBumperColl. They are direct children of the car,
                // the parent Game.Fitted checks.
                GameObject[] pieces = Enumerable.Range(1, 3).Select(i => Obj(side + i, car.transform, false)).ToArray();
                return (pieces, pieces.Select(p => { var c = p.AddComponent<Collider>(); c.isTrigger = true; return c; }).ToArray());
            }
            (holder.frontBumper, holder.frontBumperColl) = Side("Front");
            (holder.LBumper, holder.LBumperColl) = Side("Left");
            (holder.RBumper, holder.RBumperColl) = Side("Right");
            (holder.rearBumper, holder.rearBumperColl) = Side("Rear");
            return holder;
        }

        /// <summary>The jet: a parent holding the plane and its two target points.</summary>
        static GameObject Jet()
        {
            var jet = new GameObject("Jet");
            GameObject plane = Obj("Airplane", jet.transform);
            // The plane starts 60 units along -x; Target0 stays at the origin and Target1 goes to
            // (120, 30, 20), both siblings of the plane under Jet.
            plane.transform.position = new Vector3(-60, 0, 0);
            plane.AddComponent<Collider>().isTrigger = true;
            var airplane = plane.AddComponent<Airplane>();
            GameObject[] targets = { Obj("Target0", jet.transform), Obj("Target1", jet.transform) };
            targets[1].transform.position = new Vector3(120, 30, 20);
            Set(airplane, "_targetPoints", targets);
            // The fire child starts inactive; the explosion is a separate particle prefab.
            Set(airplane, "_fireParticleSystem", Obj("Fire", plane.transform, false));
            Set(airplane, "_boom", Host.Prefab(new GameObject("Boom").AddComponent<ParticleSystem>()));
            return Host.Prefab(jet);
        }

        /// <summary>The story dialog: its line, a portrait at child 1 of child 1, and a close button.</summary>
        static void Helper()
        {
            // Story is child 0 and Panel child 1, with Frame then Portrait inside, which puts the
            // portrait at child 1 of child 1.
            var helper = new GameObject("Helper", typeof(RectTransform), typeof(Hepler));
            Label(helper.transform, "Story");
            Transform panel = Ui("Panel", helper.transform).transform;
            Picture(panel, "Frame");
            Picture(panel, "Portrait");
            // Close's listeners run in the order given: OffPause first, then the Destroy call.
            Press(helper.transform, "Close", helper.GetComponent<Hepler>().OffPause, () => Object.Destroy(helper));
            Host.AddResource("Prefabs/Helper", Host.Prefab(helper));
        }

        static WinLoseGUI EndScreen(Transform canvas, string name, bool win)
        {
            // The screen starts hidden; its buttons go into private fields by name through Set,
            // and only a win screen gets _nextButton.
            GameObject screen = Ui(name, canvas, false);
            var gui = screen.AddComponent<WinLoseGUI>();
            Set(gui, "_menuButton", Press(screen.transform, "Menu"));
            Set(gui, "_restartButton", Press(screen.transform, "Restart"));
            Set(gui, "_rateusButton", Press(screen.transform, "RateUs"));
            if (win)
                Set(gui, "_nextButton", Press(screen.transform, "Next"));
            gui.rewardPanel = Ui("RewardPanel", screen.transform);
            Set(gui, "_rewardText", Label(gui.rewardPanel.transform, "Reward"));
            return gui;
        }

        static AudioManagerMenu Sounds()
        {
            // Each scene builds its own sound object; the four sources are its children, assigned
            // in tuple order start, buy car, upgrade, tap.
            var audio = new GameObject("Audio").AddComponent<AudioManagerMenu>();
            AudioSource Source(string name) => Obj(name, audio.transform).AddComponent<AudioSource>();
            (audio.startSound, audio.buyCarSound, audio.upgradeSound, audio.tapSound) = (Source("StartSound"), Source("BuyCarSound"), Source("UpgradeSound"), Source("TapSound"));
            return audio;
        }

        static void Portraits(StoryManager story, StoryManager.SName name)
        {
            // sName is menu in Menu and the match's port or deck otherwise.
            story.sName = name;
            story.stathemSprite = Art("boss");
            story.mans = new[] { Art("mechanic"), Art("driver") };
        }

        /// <summary>
        /// Hides its panel and shows MainMenu again.
        /// </summary>
        static void Back(GameObject panel, GameObject main) => Press(panel.transform, "Back", () => { panel.SetActive(false); main.SetActive(true); });

        /// <summary>
        /// Sorts by name prefix: derby goes to derbu, monster to monsterTrack, and any other name
        /// to tracks.
        /// </summary>
        static CarClass Class(string model) => model.StartsWith("derby") ? CarClass.derbu : model.StartsWith("monster") ? CarClass.monsterTrack : CarClass.tracks;

        /// <summary>
        /// The parent is set before activating; a null parent leaves the object at the scene root.
        /// </summary>
        static GameObject Obj(string name, Transform parent, bool active = true)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent);
            go.SetActive(active);
            return go;
        }

        /// <summary>
        /// Works as Obj does, but adds a RectTransform, which Game treats as the mark of a UI
        /// object.
        /// </summary>
        static GameObject Ui(string name, Transform parent, bool active = true)
        {
            var go = new GameObject(name, typeof(RectTransform));
            go.transform.SetParent(parent);
            go.SetActive(active);
            return go;
        }

        static Text Label(Transform parent, string name, string text = "")
        {
            var label = Ui(name, parent).AddComponent<Text>();
            label.text = text;
            return label;
        }

        static Image Picture(Transform parent, string name) => Ui(name, parent).AddComponent<Image>();

        static Slider Bar(Transform parent, string name) => Ui(name, parent).AddComponent<Slider>();

        /// <summary>A button with the tap sound, its click wired to the given calls.</summary>
        static Button Press(Transform parent, string name, params UnityAction[] calls)
        {
            // Every button gets TapbuttonSkr; listeners are added in the order passed, and with
            // none, as for Earn or Menu, onClick starts empty.
            var button = Ui(name, parent).AddComponent<Button>();
            button.gameObject.AddComponent<TapbuttonSkr>();
            foreach (UnityAction call in calls)
                button.onClick.AddListener(call);
            return button;
        }

        static Sprite Art(string name) => new Sprite { name = name };

        /// <summary>Sets a private [SerializeField] field, as a scene file does.</summary>
        static void Set(object target, string field, object value) =>
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
