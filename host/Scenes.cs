// The scenes, built as Unity would load them: each one's objects, components, prefabs and inspector
// values, as its scripts look them up. Art is a named blank placeholder.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace GameHost
{
    /// <summary>
    /// Builds each scene's objects from code. Register pairs every scene name with its builder. The
    /// helpers below create UI objects under a parent component and return the new component. The
    /// builders wire inspector fields, listeners and prefabs in the order their values are read.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// The scenes in build order.
        /// </summary>
        public static void Register()
        {
            // Program starts MainMenu when no argument names another scene.
            SceneManager.AddScene("MainMenu", MainMenu);
            SceneManager.AddScene("LevelSelect_Simple", LevelSelect);
            SceneManager.AddScene("StageSelect", StageSelect);
            SceneManager.AddScene("GameScene", () => GameScene());
            SceneManager.AddScene("LevelTutorial", LevelTutorial);
            SceneManager.AddScene("LevelCreator", LevelCreatorScene);
        }

        /// <summary>
        /// Every object gets a RectTransform, UI or not. Its active flag is set before parenting,
        /// so objects passed active false, such as the confetti or the death objects, start hidden.
        /// The parent may be any component, and the object goes under that component's transform.
        /// </summary>
        static GameObject Obj(string name, Component parent = null, bool active = true)
        {
            GameObject g = new GameObject(name, typeof(RectTransform));
            g.SetActive(active);
            if (parent != null)
                g.transform.SetParent(parent.transform);
            return g;
        }

        /// <summary>
        /// Creates a fresh object for the single component, so callers reach the object through the
        /// returned component's gameObject.
        /// </summary>
        static T Add<T>(string name, Component parent = null) where T : Component
        {
            return Obj(name, parent).AddComponent<T>();
        }

        /// <summary>
        /// A sprite carries only its name; no image is loaded.
        /// </summary>
        static Sprite Art(string name)
        {
            return new Sprite(name);
        }

        /// <summary>
        /// With no sprite name the Image stays empty, as for a map tile's Star and Line or the
        /// pause panel's corners.
        /// </summary>
        static Image Img(string name, Component parent = null, string sprite = null)
        {
            Image image = Add<Image>(name, parent);
            image.sprite = sprite == null ? null : Art(sprite);
            return image;
        }

        static Text Label(string name, string text, Component parent = null)
        {
            Text label = Add<Text>(name, parent);
            label.text = text;
            return label;
        }

        /// <summary>
        /// The Button is added to an Image object, so each button has its own graphic. A null
        /// action adds no listener, as for every LevelCreator button.
        /// </summary>
        static Button Btn(string name, UnityAction onClick, Component parent = null)
        {
            Button button = Img(name, parent).gameObject.AddComponent<Button>();
            if (onClick != null)
                button.onClick.AddListener(onClick);
            return button;
        }

        static void MainMenu()
        {
            Add<SessionManager>("SessionManager");
            Add<SpriteManager>("SpriteManager");
            Canvas canvas = Add<Canvas>("Canvas");
            ContinueGame menu = Add<ContinueGame>("ContinueGame", canvas);
            // These sprites must be set before the three MenuButton calls, which read the normal
            // sprites as each button's first image; set after them, the buttons would start with
            // none.
            menu.disableContinueSprite = Art("Continue_Disabled");
            menu.currContinueSprite = Art("Continue");
            menu.hoverContinueSprite = Art("Continue_Hover");
            menu.currLevelSelectSprite = Art("LevelSelect");
            menu.hoverLevelSelectSprite = Art("LevelSelect_Hover");
            menu.currExitSprite = Art("Quit");
            menu.hoverExitSprite = Art("Quit_Hover");
            menu.contBtn = MenuButton("Continue", menu, menu.currContinueSprite, menu.ContinueLevelDown, menu.ContinueLevelEnter, menu.ContinueLevelUp, menu.ContinueLevelExit);
            menu.lvlselBtn = MenuButton("LevelSelect", menu, menu.currLevelSelectSprite, menu.LevelSelectDown, menu.LevelSelectEnter, menu.LevelSelectUp, menu.LevelSelectExit);
            menu.quitBtn = MenuButton("Quit", menu, menu.currExitSprite, menu.ExitGameDown, menu.ExitGameEnter, menu.ExitGameUp, menu.QuitGameExit);
        }

        /// <summary>
        /// Each pointer event is routed to a parameterless action, and the event data is dropped.
        /// The GameObject is returned because ContinueGame's button fields are assigned objects,
        /// not components.
        /// </summary>
        static GameObject MenuButton(string name, Component parent, Sprite sprite, Action down, Action enter, Action up, Action exit)
        {
            Image image = Img(name, parent);
            image.sprite = sprite;
            EventTrigger trigger = image.gameObject.AddComponent<EventTrigger>();
            trigger.AddListener(EventTriggerType.PointerDown, data => down());
            trigger.AddListener(EventTriggerType.PointerEnter, data => enter());
            trigger.AddListener(EventTriggerType.PointerUp, data => up());
            trigger.AddListener(EventTriggerType.PointerExit, data => exit());
            return image.gameObject;
        }

        static void LevelSelect()
        {
            // The manager object is named MapManager, like StageSelect's, and each tile points at
            // it.
            LevelSelectManager manager = Add<LevelSelectManager>("MapManager");
            manager.easyStar = Art("Star_Easy");
            manager.normalStar = Art("Star_Normal");
            manager.hardStar = Art("Star_Hard");
            manager.completeStar = Art("Star_Complete");
            manager.customStar = Art("Star_Custom");
            manager.unlockedLines = Art("Line_Unlocked");
            manager.lockedLines = Art("Line_Locked");
            manager.brokenLines = Art("Line_Broken");
            Canvas canvas = Add<Canvas>("Canvas");
            // Three map tiles: for i = 2 this makes Map2 with its label Map2Stars and the Current,
            // Lock, Star and Line images. The tile's own Image shows Map2 and its Button calls
            // LoadScene. Star and Line start with no sprite.
            for (int i = 1; i <= 3; i++)
            {
                GameStageSelect tile = Add<GameStageSelect>("Map" + i, canvas);
                tile.mapManager = manager.gameObject;
                tile.starCounterText = Label("Map" + i + "Stars", "", tile);
                tile.current = Img("Current", tile, "Map_Current").gameObject;
                tile.current.AddComponent<CircleCurrentAnimation>();
                tile.MapLocked = Img("Lock", tile, "Map_Lock");
                tile.myStar = Img("Star", tile);
                tile.myLine = Img("Line", tile);
                tile.gameObject.AddComponent<Image>().sprite = Art("Map" + i);
                tile.myButton = tile.gameObject.AddComponent<Button>();
                tile.myButton.onClick.AddListener(tile.LoadScene);
            }
            // Each counter script sits on the same object as the Text it fills, inside a named
            // holder.
            Label("StarText", "", Obj("StarsCounts", canvas).transform).gameObject.AddComponent<TotalStarCounter>();
            Label("TotalStars", "", Obj("StarCount", canvas).transform).gameObject.AddComponent<GameLevelManager>();
            Add<DeviceBackButton>("DeviceBackButton");
            Add<SpriteManager>("SpriteManager");
        }

        static void StageSelect()
        {
            GameMapManager manager = Add<GameMapManager>("MapManager");
            manager.current = Art("Stage_Current");
            manager.disable = Art("Stage_Locked");
            manager.complete = Art("Stage_Done");
            manager.completeStar = Art("Star_On");
            manager.disableStar = Art("Star_Off");
            Canvas canvas = Add<Canvas>("Canvas");
            // Thirty stage buttons, Stage1 to Stage30, each with an empty Image, a Button calling
            // its LoadScene, a StageText label and a Star holder with Star1 to Star3.
            for (int n = 1; n <= 30; n++)
            {
                StageSelectManager stage = Add<StageSelectManager>("Stage" + n, canvas);
                stage.gameObject.AddComponent<Image>();
                stage.gameObject.AddComponent<Button>().onClick.AddListener(stage.LoadScene);
                Label("StageText", "", stage);
                stage.starManager = Obj("Star", stage);
                for (int i = 1; i <= 3; i++)
                    Img("Star" + i, stage.starManager.transform);
            }
            // PageManager and SwipeController share one object.
            GameObject pages = Obj("PageManager", canvas);
            pages.AddComponent<PageManager>();
            pages.AddComponent<SwipeController>();
            Label("StarText", "", Obj("StarsCounts", canvas).transform).gameObject.AddComponent<StarCounter>();
            Add<SpriteManager>("SpriteManager");
        }

        /// <summary>
        /// The camera arm that CameraRotation turns, with its backgrounds, effects and the main
        /// camera.
        /// </summary>
        static CameraRotation CameraArm()
        {
            CameraRotation rotation = Add<CameraRotation>("Camera Arm");
            rotation.rotate90 = 0.5f;
            rotation.rotate180 = 0.8f;
            rotation.extraArm = Obj("Arm", rotation).transform;
            Add<Camera>("Main Camera", rotation.extraArm);
            rotation.bgMain = Obj("BgMain", rotation).transform;
            rotation.bg1 = Obj("Bg1", rotation).transform;
            rotation.bg2 = Obj("Bg2", rotation).transform;
            rotation.mask = Obj("Mask", rotation);
            // The four effect objects start inactive; EndDragState activates all of them on a win.
            // They sit at x -4 and 4, with the confetti at y 6 and the force objects at y -6, in
            // the arm's local space.
            rotation.confettiLeft = Obj("ConfettiLeft", rotation, false);
            rotation.confettiRight = Obj("ConfettiRight", rotation, false);
            rotation.forceLeft = Obj("ForceLeft", rotation, false);
            rotation.forceRight = Obj("ForceRight", rotation, false);
            rotation.confettiLeft.transform.localPosition = new Vector3(-4, 6, 0);
            rotation.confettiRight.transform.localPosition = new Vector3(4, 6, 0);
            rotation.forceLeft.transform.localPosition = new Vector3(-4, -6, 0);
            rotation.forceRight.transform.localPosition = new Vector3(4, -6, 0);
            return rotation;
        }

        static GameObject Prefab(string name)
        {
            GameObject root = Obj(name);
            // The root is marked as a prefab, so Engine.SceneObjects leaves it out; scripts use
            // copies made by Instantiate.
            Engine.Prefab(root);
            return root;
        }

        /// <summary>
        /// The Block prefab: models, cube, light, death and tremble objects, the shadow, the four
        /// sprite renderers and an Animator whose death clips end by deactivating the cube.
        /// </summary>
        static Block BlockPrefab()
        {
            GameObject root = Prefab("Block");
            Block block = root.AddComponent<Block>();
            Animator animator = root.AddComponent<Animator>();
            // Four clips, DeathUp, DeathDown, DeathLeft and DeathRight, each 0.5 long. The end
            // callback finds the Block through the object it is given rather than capturing this
            // one, so on a copy made by Instantiate it deactivates that copy's cube, not the
            // prefab's.
            foreach (string direction in new[] { "Up", "Down", "Left", "Right" })
                animator.clips["Death" + direction] = new AnimationClip { length = 0.5f, end = g => g.GetComponent<Block>().cube.SetActive(false) };

            block.movableModel = Add<Renderer>("MovableModel", root.transform).gameObject;
            block.immovableModel = Add<Renderer>("ImmovableModel", root.transform).gameObject;
            block.characterModel = Add<Renderer>("CharacterModel", root.transform).gameObject;
            block.characterModel2 = Add<Renderer>("CharacterModel2", root.transform).gameObject;
            // Only the movable model starts visible; the immovable and character models start
            // hidden.
            block.immovableModel.SetActive(false);
            block.characterModel.SetActive(false);
            block.characterModel2.SetActive(false);
            block.cube = Obj("Cube", root.transform);
            block.pointLight = Add<Light>("PointLight", root.transform).gameObject;
            block.princeTex = new Texture { name = "PrinceTex" };
            block.princessTex = new Texture { name = "PrincessTex" };
            block.princeDeath = Obj("PrinceDeath", root.transform, false);
            block.princessDeath = Obj("PrincessDeath", root.transform, false);

            // Tremble is one holder for the prince, princess and enemy tremble objects;
            // block.Tremble refers to the holder itself.
            Transform tremble = Obj("Tremble", root.transform).transform;
            block.princeTremble = Obj("PrinceTremble", tremble);
            block.princessTremble = Obj("PrincessTremble", tremble);
            block.enemyTremble = Obj("EnemyTremble", tremble);
            block.Tremble = tremble.gameObject;

            // The shadow and its death version are children of the ShadowOffset object, not of the
            // block root.
            ShadowOffset shadow = Add<ShadowOffset>("ShadowOffset", root.transform);
            shadow.shadow = Obj("Shadow", shadow);
            shadow.shadowDeath = Obj("ShadowDeath", shadow);
            block.shadowOffset = shadow;

            block.playerSprite1 = Add<SpriteRenderer>("PlayerSprite1", root.transform);
            block.playerSprite2 = Add<SpriteRenderer>("PlayerSprite2", root.transform);
            block.movableSprite = Add<SpriteRenderer>("MovableSprite", root.transform);
            block.immovableSprite = Add<SpriteRenderer>("ImmovableSprite", root.transform);
            return block;
        }

        static void GameScene()
        {
            // The camera arm and GameManager refer to each other. gm also gets the Block prefab
            // that InitState copies for each filled cell.
            CameraRotation rotation = CameraArm();
            Board board = Add<Board>("Board");
            Canvas canvas = Add<Canvas>("Canvas");
            board.death = Label("Death", "Game over", canvas).gameObject;
            board.victory = Label("Victory", "Stage clear", canvas).gameObject;
            // Both end messages start hidden; EndDragState shows one of them when a stage is lost
            // or won.
            board.death.SetActive(false);
            board.victory.SetActive(false);

            GameManager gm = Add<GameManager>("GameManager");
            gm.board = board;
            gm.block = BlockPrefab();
            gm.camRotation = rotation;
            rotation.GameManager = gm;
            gm.princeBorderGlow = Prefab("PrinceBorderGlow");
            gm.princessBorderGlow = Prefab("PrincessBorderGlow");
            gm.movableBorderGlow = Prefab("MovableBorderGlow");
            // Empty roots with these names, as in LevelCreatorScene.
            Obj("BlockTileHead");
            Obj("Movable");
            Add<SpriteManager>("SpriteManager");

            // The slider spans 0 to 4 and starts at 2, the centre that turns nothing. On release
            // EndDragState rounds the value: 3.4 gives 3, a right turn, while 0 or 4 gives a half
            // turn. There is one dot per whole value.
            Slider slider = Add<Slider>("Slider", canvas);
            slider.minValue = 0;
            slider.maxValue = 4;
            slider.value = 2;
            SlideController slide = slider.gameObject.AddComponent<SlideController>();
            slide.bgImg = Img("Background", slider);
            slide.p0 = Img("Dot0", slider);
            slide.p1 = Img("Dot1", slider);
            slide.p2 = Img("Dot2", slider);
            slide.p3 = Img("Dot3", slider);
            slide.p4 = Img("Dot4", slider);
            slide.handleImg = Img("Handle", Obj("Handle Slide Area", slider).transform, "Knob");
            // Knob copies the handle's sprite, so it must follow the handle's creation.
            slide.Knob = slide.handleImg.sprite;
            slide.KnobSelected = Art("Knob_Selected");
            slide.KnobRipple = Prefab("KnobRipple");
            slide.KnobRipple.AddComponent<Image>().sprite = Art("Knob_Ripple");
            // Dragging is seen through an EventTrigger on the slider, which calls the
            // SlideController's begin and end methods.
            EventTrigger drag = slider.gameObject.AddComponent<EventTrigger>();
            drag.AddListener(EventTriggerType.BeginDrag, data => slide.OnBeginDrag());
            drag.AddListener(EventTriggerType.EndDrag, data => slide.OnEndDrag());

            Image levelLabel = Img("LevelLabelBg", canvas);
            Image moveLabel = Img("MovesLabelBg", canvas);
            // InitState and EndDragState find LevelLabel and MovesLabelNumberText by name;
            // renaming either breaks them.
            Label("LevelLabel", "", levelLabel);
            Label("MovesLabelText", "Moves", moveLabel);
            Label("MovesLabelNumberText", "0", moveLabel);

            // The pause button sits on the canvas, outside the panel, so it can be clicked while
            // the panel is hidden. The panel's own buttons call the ScreenManager, and the panel
            // starts inactive until Pause shows it.
            ScreenManager pause = Add<ScreenManager>("PausePanel", canvas);
            gm.ScreenManager = pause;
            Button pauseButton = Btn("PauseButton", pause.Pause, canvas);
            Image panel = pause.gameObject.AddComponent<Image>();
            Button resume = Btn("Resume", pause.Resume, pause);
            Button retry = Btn("Retry", pause.Retry, pause);
            Button menu = Btn("Menu", pause.Menu, pause);
            pause.gameObject.SetActive(false);

            // SpriteController gets references to the background under the arm's BgMain and to the
            // slider, label and pause panel images.
            SpriteController sprites = Add<SpriteController>("SpriteController");
            sprites.gameBackground = Add<SpriteRenderer>("GameBackground", rotation.bgMain);
            sprites.SliderController = slide;
            sprites.SliderHandle = slide.handleImg;
            sprites.sliderBg = slide.bgImg;
            sprites.moveLabel = moveLabel;
            sprites.levelLabel = levelLabel;
            sprites.pauseBtn = pauseButton.image;
            sprites.pausePanel = panel;
            sprites.pauseResume = resume.image;
            sprites.pauseRetry = retry.image;
            sprites.pauseMenu = menu.image;
            sprites.pauseCornerTop = Img("CornerTop", pause);
            sprites.pauseCornerBot = Img("CornerBot", pause);
            sprites.pauseCircleTop = Img("CircleTop", pause);
            sprites.pauseCircleBot = Img("CircleBot", pause);

            Add<DeviceBackButton>("DeviceBackButton");
        }

        /// <summary>
        /// The game scene with the tutorial popup over it.
        /// </summary>
        static void LevelTutorial()
        {
            GameScene();
            // The popup goes on the canvas that GameScene just made. The tutorial keeps the whole
            // game scene and adds one panel with a text and a continue button.
            Popup popup = Add<Popup>("Popup", UnityEngine.Object.FindObjectOfType<Canvas>());
            Label("PopupText", "Drag the slider to turn the board and bring the prince and the princess together.", popup);
            Btn("PopupContinue", popup.PopUpContinue, popup);
        }

        static void LevelCreatorScene()
        {
            // Uses its own Block prefab and camera arm but has no Board or GameManager. Its
            // buttons get no listeners here, and the cursor is a root object.
            LevelCreator creator = Add<LevelCreator>("LevelCreator");
            creator.block = BlockPrefab();
            creator.camRotation = CameraArm();
            Canvas canvas = Add<Canvas>("Canvas");
            creator.boardSizeInput = Add<InputField>("boardSizeInput", canvas);
            creator.filename = Add<InputField>("filename", canvas);
            creator.boardSizeConfirm = Btn("boardSizeConfirm", null, canvas);
            creator.save = Btn("save", null, canvas);
            creator.load = Btn("load", null, canvas);
            creator.change = Btn("change", null, canvas);
            creator.up = Btn("up", null, canvas);
            creator.down = Btn("down", null, canvas);
            creator.right = Btn("right", null, canvas);
            creator.left = Btn("left", null, canvas);
            creator.brush = Btn("brush", null, canvas);
            creator.cursor = Obj("cursor").transform;
            Obj("BlockTileHead");
            Obj("Movable");
            Add<SpriteManager>("SpriteManager");
        }
    }
}
