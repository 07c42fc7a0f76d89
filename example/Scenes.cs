// The game's scenes and prefabs, built in code as Unity's scene and prefab files would hold them
// (those files are not written). Index = build index; scene 1 is not part of these scripts.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Each entry is a builder that creates one scene's objects in code and wires their fields.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// Engine.Start loads index 0, so a run begins at Login.
        /// </summary>
        public static readonly Action[] List = { Login, null, Game };

        /// <summary>
        /// With no parent the object stays a root. The position is set after parenting, so it is
        /// relative to the parent.
        /// </summary>
        static GameObject Add(string name, GameObject parent, Vector3 localPos, params Type[] components)
        {
            GameObject go = new GameObject(name, components);
            if (parent != null) go.transform.SetParent(parent.transform);
            go.transform.localPosition = localPos;
            return go;
        }

        /// <summary>
        /// Every UI object also gets a RectTransform on top of the given components.
        /// </summary>
        static GameObject UI(string name, GameObject parent, float x, float y, params Type[] components) =>
            Add(name, parent, new Vector3(x, y, 0), components.Append(typeof(RectTransform)).ToArray());

        static void Login()
        {
            // The canvas is centred at half of the 1920 by 1080 screen, so its children's
            // positions are offsets from the screen centre.
            GameObject canvas = UI("Canvas", null, 960, 540, typeof(Canvas));
            GameObject loginPanel = UI("LoginPanel", canvas, 0, 0);
            // SureText carries a Button, so "click SureText" invokes its onClick.
            UI("SureText", loginPanel, 0, -200, typeof(Button), typeof(Text)).GetComponent<Text>().text = "确定";
            GameObject loadPanel = UI("LoadUIPanel", canvas, 0, 0);
            // The fields are set before any Awake runs, because LoadScene wakes behaviours only
            // after the whole builder returns.
            Login login = Add("Login", null, Vector3.zero, typeof(Login)).GetComponent<Login>();
            login.m_LoadUIPanel = loadPanel;
            login.m_LoadSlider = UI("Slider", loadPanel, 0, -300, typeof(Slider)).GetComponent<Slider>();
            login.m_LoadProgressText = UI("Text", loadPanel, 0, -350, typeof(Text)).GetComponent<Text>();
        }

        static void Game()
        {
            Add("GameMgr", null, Vector3.zero, typeof(GameMgr));
            GameObject player = Add("Player", null, Vector3.zero, typeof(Player), typeof(PlayerMove), typeof(PlayerAttack), typeof(PlayerAnim),
                typeof(Rigidbody), typeof(Animator), typeof(NavMeshAgent), typeof(AudioSource));
            // Tag lookups find objects by these tags; Camera.main, for one, searches for
            // "MainCamera".
            player.tag = "Player";
            player.GetComponent<NavMeshAgent>().enabled = false;
            // The main camera sits 3 up and 8 behind the origin, pitched 20 degrees down.
            GameObject mainCamera = Add("Main Camera", null, new Vector3(0, 3, -8), typeof(Camera), typeof(MainCameraMove));
            mainCamera.tag = "MainCamera";
            mainCamera.transform.rotation = Quaternion.Euler(20, 0, 0);
            Add("FollowCamera", null, new Vector3(0, 10, -6), typeof(Camera), typeof(CameraFollow));
            Add("InventoryManager", null, Vector3.zero, typeof(InventoryManager));
            Add("EnemyManager", null, Vector3.zero, typeof(EnemyManager));
            Add("ObjPool", null, Vector3.zero, typeof(ObjPool));
            SoundManager sound = Add("SoundManager", null, Vector3.zero, typeof(SoundManager), typeof(AudioSource)).GetComponent<SoundManager>();
            sound.m_AudioClipArray = new[] { new AudioClip { name = "Attack" }, new AudioClip { name = "Skill" } };
            sound.m_AudioSource = sound.GetComponent<AudioSource>();

            // Enemies: two spawn points 20 ahead of the player, who starts outside the trigger range.
            GameObject enemy = Engine.MakePrefab(Add("Enemy", null, Vector3.zero, typeof(Enemy), typeof(EnemyMove), typeof(Animator), typeof(Rigidbody), typeof(BoxCollider)));
            // Cloning remaps references into the copied hierarchy, so each enemy copy's
            // hp_Position points at its own child 2 units above it.
            enemy.GetComponent<Enemy>().hp_Position = Add("hp_Position", enemy, new Vector3(0, 2, 0)).transform;
            enemy.GetComponent<Enemy>().m_DamageEffectPrefab = Engine.MakePrefab(Add("HitEffect", null, Vector3.zero));
            // With the player at the origin, the manager is 20 away, beyond its range of 15. Its
            // spawn points lie at world x -2 and 2, z 20.
            SpawnManager spawn = Add("SpawnManager", null, new Vector3(0, 0, 20), typeof(SpawnManager)).GetComponent<SpawnManager>();
            spawn.m_TriggerRange = 15;
            spawn.enemyPrefab = new[] { enemy };
            spawn.m_SpawnPoint = new[] { Add("SpawnPoint1", spawn.gameObject, new Vector3(-2, 0, 0)).transform, Add("SpawnPoint2", spawn.gameObject, new Vector3(2, 0, 0)).transform };

            GameObject canvas = UI("Canvas", null, 960, 540, typeof(Canvas));
            // The Count child is added after MakePrefab; as a child it stays outside the scene
            // with its prefab.
            GameObject item = Engine.MakePrefab(UI("Item", null, 0, 0, typeof(ItemUI), typeof(Image)));
            UI("Count", item, 20, -20, typeof(Text));

            GameObject knapsack = Engine.MakePrefab(UI("KnapsackPanel", null, 0, 0, typeof(Knapsack), typeof(CanvasGroup)));
            for (int i = 0; i < 6; i++)
            {
                // Six slots sit 60 apart, x 0 to 300. The item prefab is outside the knapsack's
                // hierarchy, so the cloned slots keep this same prefab reference.
                UI("Slot" + i, knapsack, i * 60, 0, typeof(Slot), typeof(Image)).GetComponent<Slot>().m_ItemPrefab = item;
            }
            // This runs while the scene is loading, so the clone isn't woken here; LoadScene's
            // Awake pass wakes it with everything else.
            Place(knapsack, canvas, 300, -300);

            GameObject playerInfo = Engine.MakePrefab(UI("PlayerInfoPanel", null, 0, 0, typeof(PlayerInfo), typeof(CanvasGroup)));
            (WeaponType, EquipType)[] slots = { (WeaponType.MainHand, EquipType.None), (WeaponType.OffHand, EquipType.None),
                (WeaponType.None, EquipType.Head), (WeaponType.None, EquipType.Chest), (WeaponType.None, EquipType.Boots) };
            for (int i = 0; i < slots.Length; i++)
            {
                string name = slots[i].Item1 != WeaponType.None ? slots[i].Item1.ToString() : slots[i].Item2.ToString();
                EquipmentSlot slot = UI(name + "Slot", playerInfo, 0, i * 60, typeof(EquipmentSlot), typeof(Image)).GetComponent<EquipmentSlot>();
                slot.m_WeaponType = slots[i].Item1;
                slot.m_EquipType = slots[i].Item2;
                slot.m_ItemPrefab = item;
            }
            UI("Text", UI("PropertyPanel", playerInfo, 200, 0), 0, 0, typeof(Text));
            Place(playerInfo, canvas, -600, 0);

            // The shop is built under the canvas, not cloned, so its path is "Canvas/ShopPanel"
            // with no "(Clone)".
            ShopPanel shop = UI("ShopPanel", canvas, 300, 200, typeof(ShopPanel), typeof(CanvasGroup)).GetComponent<ShopPanel>();
            // One ShopSlot is built per id, so nine slots at x 0 to 480.
            shop.m_ItemIdArray = new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9 };
            for (int i = 0; i < shop.m_ItemIdArray.Length; i++)
            {
                UI("ShopSlot" + i, shop.gameObject, i * 60, 0, typeof(ShopSlot), typeof(Image)).GetComponent<ShopSlot>().m_ItemPrefab = item;
            }
            // ToolTip itself has no Image, so a lookup of Image in its children finds the
            // ItemImage child.
            UI("ItemImage", UI("ToolTip", canvas, 0, 0, typeof(ToolTip), typeof(CanvasGroup), typeof(Text)), -100, 0, typeof(Image));
            // PickedItem has the same shape as the Item prefab, but it lives in the scene.
            UI("Count", UI("PickedItem", canvas, 0, 0, typeof(ItemUI), typeof(Image)), 20, -20, typeof(Text));

            HpBarManager hpBars = UI("HpBarManager", canvas, 0, 0, typeof(HpBarManager)).GetComponent<HpBarManager>();
            hpBars.m_HpBarPrefab = Engine.MakePrefab(UI("HpBar", null, 0, 0, typeof(Slider)));
            // New hp bars start full.
            hpBars.m_HpBarPrefab.GetComponent<Slider>().value = 1;
            hpBars.m_HudTextPrefab = Engine.MakePrefab(UI("HudText", null, 0, 0, typeof(bl_HUDText)));
            UI("Number", UI("Combo", canvas, 700, 300, typeof(Combo), typeof(Image)), 0, 0, typeof(Text));
            // The four buttons are AttackButton, Skill1Button, Skill2Button and Skill3Button; for
            // example, i = 2 places Skill2Button at x 600, y -400.
            for (int i = 0; i < 4; i++)
            {
                SkillPosType type = (SkillPosType)i;
                UI(type + "Button", canvas, 800 - i * 100, -400, typeof(SkillButton), typeof(Image)).GetComponent<SkillButton>().m_SkillPosType = type;
            }
        }

        /// The game instantiates these panels from their prefabs directly under the canvas: "Name(Clone)".
        static void Place(GameObject prefab, GameObject canvas, float x, float y)
        {
            // Instantiate names the copy "Name(Clone)", and the copy is then moved under the
            // canvas.
            GameObject panel = GameObject.Instantiate(prefab);
            panel.transform.SetParent(canvas.transform);
            panel.transform.localPosition = new Vector3(x, y, 0);
        }
    }
}
