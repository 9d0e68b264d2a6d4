// The scenes the game loads (loading, menu, main0..main9), built in code as the Unity scenes hold them, and the placeholder prefabs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	// Array lengths, from the loops that index them.
	static readonly Dictionary<string, int> lengths = Table(@"buttonSpeGame=15 spritePower=10 labelGunInfo=5
		spriteGunInfo=5 labelShopGunInfo=5 spriteShopGunInfo=5 labelGunInfoPrice=5 labelMax=5 labelTaskAim=3 spriteStar=3
		taskLimit=2 spriteLine=6 gunLock=4 speLine=14 ButtonBuyMoney=6 ButtonItem=4 itemNum=4 bg=7 line=6 labelNumInfo=6
		gunL=4 gunR=4 starSmall=3 starSmallBg=3 buttonPay=4 headshot=5 pricesPay=4 buttonBuyGame=6 sounds=23")
		.ToDictionary(p => p.Key, p => int.Parse(p.Value));

	// Fields that hold objects other parts of the scene already have ("Type.field" or "field" = names or paths).
	static readonly Dictionary<string, string> aliases = Table(@"buttonTask=buttonTask1,buttonTask2,buttonTask3,buttonTask4,buttonTask5,buttonTask6,buttonTask7,buttonTask8,buttonTask9,buttonTask10
		ButtonMode=buttonTaskMode,buttonSpeMode,buttonShop,buttonReward,buttonBuy,buttonGun,buttonItem,buttonMoney,buttonCombine
		speButton=buttonSpeGame DialogSpeGame.Scroll_ViewSpe=Scroll_ViewSpe buttonBg=buttonSpeReset button=buttonSpeReset/Label
		ButtonGetRoll=buttonGetRoll objInMain=ContainerButton1,ContainerButton2 chapArry=taskList,taskInfo
		nameYes=buttonYes/Label nameNo=buttonNo/Label maincamera=weapon buttonDouble=buttonVictoryDouble");

	// Components (type names), children (other names) and settings (name=value) an object of that name carries.
	static readonly Dictionary<string, string> extras = Table(@"ContainerSpe=UIWidget Scroll_ViewTask=UIPanel Grid=UIGrid
		Scroll_ViewSpe=UIPanel buttonTask=label,suo buttonSpeGame=BoxCollider,TweenScale spriteStar=Sprite labelGunPrice=Sprite
		ButtonBuyMoney=Sprite,number line=line music=Sprite sfx=Sprite notification=Sprite right=Sprite chapLock=Label
		spriteDownload=Label itemNum=TweenScale sale=TweenScale dialogGet=TweenScale dialogQuit=DialogQuit dialogSale=DialogSale
		lightBg=Rot,speed=30 buttonBack=AdjustPositionX spriteBg=Test1 gunPos=JudgeGunIsToMany gunShopPos=JudgeGunShop
		sounds=AudioSource labelMoney=text=0 weapon=Camera,BUSIZE=10 butcamera=Camera,MotionBlur,Butime aim=Aim
		dialogVictory=DialogVictory,gunDurationTime=0.02 dialogDefeat=DialogDefeat guideLevel4=DialogGuideGame
		comb=TweenAlpha,Label head=TweenScale labelAtk=TweenPosition,TweenAlpha SpriteTask=Label task=LabelName,LabelNum
		gunL=TweenRotation gunR=TweenRotation");

	// Where objects sit: "parent: children"; a name no field holds is an empty node made on first use.
	const string menuLayout = @"
		ContainerButton1: buttonTaskMode buttonSpeMode buttonShop buttonReward buttonBuy buttonGun buttonItem buttonMoney buttonCombine bgBottom
		buttonSpeMode: speLock speTime
		speTime: labelSpeTime
		ContainerButton2: titleBar buttonBack buttonAddMoney buttonMyProfile labelMoney labelGem
		titleBar: labelName
		ContainerMain: ContainerGunInfo spritePower labelPowerTime mainGunLeft mainGunRight buttonDate sale buttonComMode buttonDoomMode
		ContainerGunInfo: labelGunInfo spriteGunInfo
		sale: buttonSale labelSaleTime
		ContainerTask/pos: taskList taskInfo chapLock
		taskList: Scroll_ViewTask buttonTaskLeft buttonTaskRight
		Scroll_ViewTask/Grid: buttonTask
		taskInfo: labelTaskInfo labelTaskAim spriteStar taskLimit spriteTask
		taskBar: buttonTaskPlay buttonTaskChapterLeft buttonTaskChapterRight
		ContainerGunShop/pos: labelGunName priceBox buttonGunLeft buttonGunRight buttonGunSwitchLeft buttonGunSwitchMid buttonGunSwitchRight buttonGunSwitchAwp gunLock labelShopGunInfo spriteShopGunInfo buttonGunAdd1 buttonGunAdd2 buttonGunAdd3 buttonGunAdd4 buttonGunAdd5 labelMax
		priceBox: labelGunPrice
		buttonGunAdd1: labelGunInfoPrice0
		buttonGunAdd2: labelGunInfoPrice1
		buttonGunAdd3: labelGunInfoPrice2
		buttonGunAdd4: labelGunInfoPrice3
		buttonGunAdd5: labelGunInfoPrice4
		ContainerCombine/pos: dialogCombine buttonInterCombine
		dialogCombine: slot0 slot1 slot2 slot3 slot4 slot5
		slot0: labelNumInfo0
		slot1: labelNumInfo1
		slot2: labelNumInfo2
		slot3: labelNumInfo3
		slot4: labelNumInfo4
		slot5: labelNumInfo5
		ContainerDoom/pos: dialogDoom
		ContainerCom/pos: labelComTime
		ContainerSpe: Scroll_ViewSpe buttonSpeReset labelSpeReset dialogSpeGame
		Scroll_ViewSpe: speLine buttonSpeGame
		dialogMoney/pos: ButtonMoney ButtonGem ButtonBuyMoney dialogMoney/line1 dialogMoney/line2 dialogMoney/ad
		dialogItem/pos: ButtonItem itemNum
		dialogReward: buttonGetRoll";
	/// <summary>
	/// Finish deactivates every object registered under each name here; each must by then be a key
	/// of made, or the hiding step throws.
	/// </summary>
	const string menuHidden = @"ContainerMain ContainerTask ContainerGunShop ContainerCombine ContainerDoom ContainerCom ContainerSpe
		spriteLine taskBar chapLock spriteFire spriteDownload ButtonPlay bgBottom1 dialogMoney dialogItem dialogReward dialogGet dialogWindows
		dialogFirst dialogSetting dialogDaily dialogGuide dialogQuit dialogSale";

	/// <summary>
	/// The line with nothing before its colon gives a null parent, so wave moves to the scene root;
	/// the leading empty line has no colon and is skipped.
	/// </summary>
	const string levelLayout = @"
		: wave
		GlobeScript: butRoot
		wave: weapon
		butRoot: butcamera camBut tail2 fireParticle
		head: headshot
		scoreBox: labelScore
		timeBox: uiGetter/labelTime
		containerPay: buttonPay pricesPay
		containerTask: SpriteTask1 SpriteTask2 labelInfo
		containerMoney: buttonBuyGame uiGetter/labelMoney
		dialogPause: buttonPauseExit buttonPauseRestart buttonPauseResume
		dialogVictory: starBox smallStars buttonVictoryDouble buttonSpeVictoryMenu buttonSpeVictoryPlay
		starBox: star
		smallStars: starSmall
		dialogGet: buttonGet spriteGet labelGet
		dialogVictory/buttonRoot: buttonVictoryMenu buttonVictoryPlay buttonVictoryRetry
		dialogDefeat/buttonRoot: buttonDefeatMenu buttonDefeatUpdate buttonDefeatRetry
		dialogDefeat: labelDefeatInfo";
	const string levelHidden = @"dialogVictory dialogDefeat dialogPause backGround containerMoney containerWindow comb head labelAtk
		hand guideLevel1 guideLevel4 guideLevel6 spriteGlasses reloadShade butRoot butcamera";

	// Fields the scripts set themselves.
	static readonly HashSet<string> skip = new HashSet<string>("gunAnim gunnow targetarry temp fire shotfire gunShowNow gunMainNow".Split(' '));

	// Objects made for the scene being built, by field name (the first of a name wins) and element name.
	static Dictionary<string, List<GameObject>> made;
	/// <summary>
	/// Alias assignments queued by Fill; Finish runs them first, once the whole scene is made, so
	/// an alias can name objects created later in the walk.
	/// </summary>
	static List<Action> pending;

	/// <summary>
	/// Prefabs come first so Fill's Resources.Load calls can find them; the ten main scenes share
	/// one builder, which checks design to choose between a level and an export scene.
	/// </summary>
	public static void Register()
	{
		RegisterPrefabs();
		Player.RegisterScene("loading", Loading);
		Player.RegisterScene("menu", Menu);
		for (int i = 0; i < 10; i++) {
			Player.RegisterScene("main" + i, Level);
		}
	}

	static void Loading()
	{
		new GameObject("Platform").AddComponent<Platform>();
		new GameObject("InitFirst").AddComponent<InitFirst>();
		new GameObject("LoadingScene").AddComponent<LoadingScene>();
		GameObject label = new GameObject("labelLoading");
		label.AddComponent<UILabel>().text = "Loading...";
		label.AddComponent<Test>();
	}

	static void Menu()
	{
		Begin();
		Root<AudioManager>("AudioManager");
		GlobeMenu menu = Root<GlobeMenu>("GlobeMenu");
		Root<MenuScene>("MenuScene");
		Finish(menu.UI.uiGetter.transform, menuLayout, menuHidden);
		// The gun shop's buttons wait shrunk away until the shop grows them.
		for (int i = 4; i < 9; i++) {
			// Indices 4 to 8 are buttonBuy, buttonGun, buttonItem, buttonMoney and buttonCombine
			// in the ButtonMode alias order; as an alias, ButtonMode is only set once Finish has
			// run the queue, hence this comes after it.
			menu.UI.uiGetter.ButtonMode[i].transform.localScale = Vector3.zero;
			menu.UI.uiGetter.ButtonMode[i].SetActive(false);
		}
	}

	static void Level()
	{
		if (design != null) {
			Design();
			return;
		}
		Begin();
		GlobeScript globe = Root<GlobeScript>("GlobeScript");
		Root<AudioManager>("AudioManager");
		GameObject sky = new GameObject("sky");
		sky.AddComponent<MeshRenderer>();
		sky.AddComponent<MySky>().xSpeed = 0.01f;
		sky.AddComponent<Follow>().ts = globe.UIplay.wave.transform;
		Finish(globe.UIplay.uiGetter.transform, levelLayout, levelHidden);
	}

	// Set while a level is exported: main<N> then opens as the level's design scene, where Map writes the level file.
	public static string design;
	public static int designLevel;

	// The targets under the level's Map object, the scenery under Object<sceneNum>, the camera road and
	// each patrol as a route of points.
	static void Design()
	{
		// Records split on '#' and fields on '*'; the first pass reads sceneNum and the camera
		// road so the scenery parent has its right name before the second pass fills it.
		string[] records = design.Split('#');
		Map map = new GameObject("level" + designLevel).AddComponent<Map>();
		// Level-info rows indexed by target id, so every id must be below the record count.
		string[] info = new string[records.Length];
		foreach (string[] s in records.Select(r => r.Split('*'))) {
			if (s[0] == "sceneNum") {
				map.sceneNum = int.Parse(s[1]);
			} else if (s[0] == "cameraroad") {
				map.cam = Route(s, 1);
			}
		}
		Transform scenery = new GameObject("Object" + map.sceneNum).transform;
		foreach (string[] s in records.Select(r => r.Split('*'))) {
			if (s[0] == "sceneNum" || s[0] == "cameraroad" || s.Length < 4) {
				continue;
			}
			Transform t = new GameObject(s[0]).transform;
			t.parent = s[0].StartsWith("qi") ? map.transform : scenery;
			t.position = Utils.getVector(s[1]);
			t.eulerAngles = Utils.getVector(s[2]);
			t.localScale = Utils.getVector(s[3]);
			if (s[0].StartsWith("qi")) {
				// Only its number and route are read here; the level scripts are not in this scene.
				Target target = t.gameObject.AddComponent<Target>();
				target.enabled = false;
				target.idnum = int.Parse(s[4]);
				info[target.idnum] = "\t" + string.Join("\t", s, 5, 4);
				// A longer record carries a patrol: field 9 is cycle, 10 is once, and 11 onward
				// are the points.
				if (s.Length > 9) {
					target.road = Route(s, 11);
					target.road.cycle = bool.Parse(s[9]);
					target.road.once = bool.Parse(s[10]);
				}
			}
		}
		// Id 0's row is dropped by Skip(1), and an id never seen keeps a row of its number alone;
		// with five records and targets 1 and 2, the rows are 1 and 2 with their four values, then
		// bare 3 and 4.
		map.levelinfo = new TextAsset("id\twave\tatime\tktime\thp" + string.Concat(info.Select((row, i) => "\n" + i + row).Skip(1)));
	}

	/// <summary>
	/// One point per field from index from to the end, named point0 upward and appended to list in
	/// record order; the camera road starts at field 1, a patrol at 11.
	/// </summary>
	static PatrolRoute Route(string[] s, int from)
	{
		PatrolRoute route = new GameObject("route").AddComponent<PatrolRoute>();
		for (int i = from; i < s.Length; i++) {
			GameObject point = new GameObject("point" + (i - from));
			point.transform.parent = route.transform;
			point.transform.position = Utils.getVector(s[i]);
			route.list.Add(point.AddComponent<PatrolPoint>());
		}
		return route;
	}

	/// <summary>
	/// Fresh tables for each build, so names from the previous scene never reach this one's
	/// aliases, layout or hidden list; Root, Fill and Finish all need them.
	/// </summary>
	static void Begin()
	{
		made = new Dictionary<string, List<GameObject>>();
		pending = new List<Action>();
	}

	/// <summary>
	/// Made at the scene root with its extras, its script's tree built depth first through Make and
	/// Fill, then registered under its own name for the layout.
	/// </summary>
	static T Root<T>(string name) where T : Component
	{
		GameObject go = Make(name, null, typeof(T), false, true);
		Remember(name, new List<GameObject> { go });
		return (T)go.GetComponent(typeof(T));
	}

	// A blank object named after the field: the widget its name implies when it is part of the UI, then its extras.
	static GameObject Make(string name, Transform parent, Type type, bool ui, bool withExtras)
	{
		GameObject go = new GameObject(name);
		if (parent != null) {
			go.transform.parent = parent;
			go.transform.localPosition = Vector3.zero;
		}
		Component c = type == null ? null : go.AddComponent(type);
		string n = name.ToLower();
		bool plain = n.StartsWith("container") || n.StartsWith("scroll_view") || n == "pos";
		// Widgets go only on UI objects with no script of their own or with a dialog or ButtonPay
		// script; a button also gets a UIButton and a child Label, made here with a UILabel, which
		// alias paths such as buttonYes/Label reach.
		if (ui && !plain && (type == null || type.Name.StartsWith("Dialog") || type == typeof(ButtonPay))) {
			// labelScore, number and itemNum0 become UILabels; every other name becomes a
			// UISprite.
			if (n.Contains("label") || n == "number" || n.StartsWith("itemnum")) {
				go.AddComponent<UILabel>();
			} else {
				go.AddComponent<UISprite>();
			}
			if (n.StartsWith("button")) {
				go.AddComponent<UIButton>();
				Make("Label", go.transform, null, true, false);
			}
		}
		string spec;
		// The entry is found by the exact name, then with trailing digits cut, so spriteStar0 to
		// spriteStar2 share spriteStar's; objects made from extras take no extras themselves, so
		// no entry can nest without end.
		if (withExtras && (extras.TryGetValue(name, out spec) || extras.TryGetValue(name.TrimEnd("0123456789".ToCharArray()), out spec))) {
			// Tokens run in order: a type is added, or reused, and filled; name=value sets the
			// first component with that field, so it only reaches components already added; any
			// other word becomes an empty child.
			foreach (string token in spec.Split(',')) {
				int eq = token.IndexOf('=');
				Type t = FindType(token);
				if (eq > 0) {
					Set(go, token.Substring(0, eq), token.Substring(eq + 1));
				} else if (t != null) {
					Fill(go.GetComponent(t) ?? go.AddComponent(t));
				} else {
					Make(token, go.transform, null, ui, false);
				}
			}
		}
		if (c != null) {
			Fill(c);
		}
		return go;
	}

	// Fills a script's unset public fields as its scene would: blank objects named after the field.
	static void Fill(Component c)
	{
		// Only scripts in the assembly that holds Globedata are filled; components from other
		// assemblies keep their own values.
		if (c.GetType().Assembly != typeof(Globedata).Assembly) {
			return;
		}
		bool ui = c.GetType().Name.StartsWith("UI") || c.GetType().Name.StartsWith("Dialog") || c is ButtonPay || c is Aim;
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			Type e = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
			// Value-type fields box to non-null and are never touched; only reference fields that
			// are still null get filled.
			if (skip.Contains(f.Name) || f.GetValue(c) != null) {
				continue;
			}
			string alias;
			// A Type.field alias wins over a bare one; the queued lambda later looks the names up
			// below the owner first, registers them under the field name and assigns them.
			if (aliases.TryGetValue(c.GetType().Name + "." + f.Name, out alias) || aliases.TryGetValue(f.Name, out alias)) {
				Component owner = c;
				pending.Add(() => {
					List<GameObject> list = Lookup(alias, owner.transform);
					Remember(f.Name, list);
					f.SetValue(owner, Convert(list, f.FieldType));
				});
			} else if (e == typeof(TextAsset)) {
				f.SetValue(c, Resources.Load(f.Name));
			} else if (e == typeof(AnimationCurve)) {
				f.SetValue(c, AnimationCurve.Linear(0, 1, 1, 0.2f));
			} else if (e == typeof(GameObject) && !ui && Resources.Load(f.Name.TrimEnd('1', '2')) is GameObject) {
				f.SetValue(c, Resources.Load(f.Name.TrimEnd('1', '2')));
			} else if (e == typeof(GameObject) || typeof(Component).IsAssignableFrom(e)) {
				// GameObject and Transform fields make bare objects; any other component type is
				// added to the new object and filled in turn by Make, so the tree grows depth
				// first.
				Type type = e == typeof(GameObject) || e == typeof(Transform) ? null : e;
				List<GameObject> list = new List<GameObject>();
				int n = 1;
				if (f.FieldType.IsArray) {
					// Array elements are named field0, field1 and so on, as many as lengths gives;
					// a field missing there gets an empty array, since TryGetValue sets n to 0 on
					// a miss.
					lengths.TryGetValue(f.Name, out n);
				}
				for (int i = 0; i < n; i++) {
					list.Add(Make(f.FieldType.IsArray ? f.Name + i : f.Name, c.transform, type, ui, true));
				}
				Remember(f.Name, list);
				f.SetValue(c, Convert(list, f.FieldType));
			}
		}
	}

	/// <summary>
	/// The first registration of a name wins; when the objects bear other names, as array elements
	/// and alias targets do, each is also registered under its own, so spriteStar maps to three
	/// objects and spriteStar0 to one.
	/// </summary>
	static void Remember(string name, List<GameObject> list)
	{
		if (!made.ContainsKey(name)) {
			made[name] = list;
		}
		if (list.Count > 1 || (list.Count == 1 && list[0].name != name)) {
			foreach (GameObject go in list) {
				Remember(go.name, new List<GameObject> { go });
			}
		}
	}

	// The objects a name or path stands for: a field's object(s), else an empty node made under root.
	static List<GameObject> Lookup(string names, Transform root)
	{
		List<GameObject> found = new List<GameObject>();
		foreach (string name in names.Split(',')) {
			string[] path = name.Split('/');
			Transform near = root == null ? null : root.Find(name);
			if (near != null) {
				found.Add(near.gameObject);
				continue;
			}
			List<GameObject> list;
			// Otherwise the first part comes from made; an unregistered name becomes an empty node
			// with extras under root, or at the scene root when root is null, and is registered so
			// later lookups share it.
			if (!made.TryGetValue(path[0], out list)) {
				list = new List<GameObject> { Make(path[0], root, null, false, true) };
				made[path[0]] = list;
			}
			if (path.Length == 1) {
				found.AddRange(list);
				continue;
			}
			Transform t = list[0].transform;
			// The remaining steps are walked with Find, making any that are missing;
			// Scroll_ViewTask/Grid makes Grid here, and its extras give it a UIGrid.
			for (int i = 1; i < path.Length; i++) {
				t = t.Find(path[i]) ?? Make(path[i], t, null, false, true).transform;
			}
			found.Add(t.gameObject);
		}
		return found;
	}

	/// <summary>
	/// A non-array field takes the first object, so it needs a non-empty list; arrays keep the
	/// list's order.
	/// </summary>
	static object Convert(List<GameObject> list, Type type)
	{
		Type e = type.IsArray ? type.GetElementType() : type;
		Func<GameObject, object> part = go => e == typeof(GameObject) ? (object)go : go.GetComponent(e);
		if (!type.IsArray) {
			return part(list[0]);
		}
		Array array = Array.CreateInstance(e, list.Count);
		for (int i = 0; i < list.Count; i++) {
			array.SetValue(part(list[i]), i);
		}
		return array;
	}

	// Joins the fields that share objects, places each object under its parent and hides what the scene starts without.
	static void Finish(Transform uiRoot, string layout, string hidden)
	{
		// Aliases resolve first, so layout lines can find alias names such as buttonTask in made.
		foreach (Action a in pending) {
			a();
		}
		// Each line reparents children under one parent found from the UI root; under
		// Scroll_ViewTask/Grid, buttonTask resolves through its alias to buttonTask1 to
		// buttonTask10, and all ten move.
		foreach (string line in layout.Split('\n')) {
			int colon = line.IndexOf(':');
			if (colon < 0) {
				continue;
			}
			string parentName = line.Substring(0, colon).Trim();
			Transform parent = parentName == "" ? null : Lookup(parentName, uiRoot)[0].transform;
			foreach (string child in line.Substring(colon + 1).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)) {
				// A plain child is sought below its parent first, then in made; a path child is
				// sought only through made, with no root.
				foreach (GameObject go in Lookup(child, child.Contains('/') ? null : parent)) {
					go.transform.parent = parent;
				}
			}
		}
		foreach (string name in hidden.Split(new[] { ' ', '\n', '\t', '\r' }, StringSplitOptions.RemoveEmptyEntries)) {
			foreach (GameObject go in made[name]) {
				go.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Converts with invariant culture into the first component that has a public field of that
	/// name, so speed=30 sets a float 30; with no such field nothing changes.
	/// </summary>
	static void Set(GameObject go, string member, string value)
	{
		foreach (Component c in go.GetComponents<Component>()) {
			FieldInfo f = c.GetType().GetField(member);
			if (f != null) {
				f.SetValue(c, System.Convert.ChangeType(value, f.FieldType, System.Globalization.CultureInfo.InvariantCulture));
				return;
			}
		}
	}

	/// <summary>
	/// Tries the game's assembly, then UnityEngine.&lt;name&gt; and the bare name in the engine's
	/// assembly, then MotionBlur's assembly; the first match wins, and case must match.
	/// </summary>
	static Type FindType(string name)
	{
		return typeof(Globedata).Assembly.GetType(name) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + name)
			?? typeof(GameObject).Assembly.GetType(name) ?? typeof(MotionBlur).Assembly.GetType(name);
	}

	/// <summary>
	/// Whitespace separates name=value tokens, each cut at its first '=', so labelMoney=text=0 maps
	/// labelMoney to text=0; every token needs an '=', and a repeated name keeps its last value.
	/// </summary>
	static Dictionary<string, string> Table(string text)
	{
		Dictionary<string, string> table = new Dictionary<string, string>();
		foreach (string pair in text.Split(new[] { ' ', '\n', '\t', '\r' }, StringSplitOptions.RemoveEmptyEntries)) {
			int eq = pair.IndexOf('=');
			table[pair.Substring(0, eq)] = pair.Substring(eq + 1);
		}
		return table;
	}

	// Blank placeholder art for what the scripts load or copy: guns, shot fire, bullet, hole, box and the level objects.
	static void RegisterPrefabs()
	{
		if (Resources.Load("box") != null) {
			return;
		}
		// Each gun is one object registered under both gun/gunN and gunN: a child gun holding a
		// mesh, plus muzzle, head and center markers.
		foreach (int n in Globedata.gunInNum) {
			GameObject gun = Prefab("gun" + n);
			Part("gun", gun, Vector3.zero, Vector3.one);
			Part("mesh", gun.transform.Find("gun").gameObject, Vector3.zero, Vector3.one).AddComponent<MeshRenderer>();
			Part("muzzle", gun, new Vector3(0, 0, 0.5f), Vector3.one);
			Part("head", gun, new Vector3(0, 0, 0.4f), Vector3.one);
			Part("center", gun, Vector3.zero, Vector3.one);
			Player.RegisterPrefab("gun/gun" + n, gun);
			Player.RegisterPrefab("gun" + n, gun);
		}
		for (int i = 1; i <= 2; i++) {
			GameObject fire = Prefab("shotfire" + i);
			fire.AddComponent<Ran>();
			Part("light", fire, Vector3.zero, Vector3.one).AddComponent<WFX_LightFlicker>();
			Player.RegisterPrefab("gun/shotfire" + i, fire);
		}
		GameObject bullet = Prefab("bullet");
		bullet.AddComponent<TrailRenderer>();
		bullet.AddComponent<TrailRenderEnabler>();
		Player.RegisterPrefab("bullet", bullet);
		Player.RegisterPrefab("hole", Prefab("hole"));
		GameObject box = Prefab("box");
		box.AddComponent<BoxCollider>();
		box.AddComponent<MyBox>();
		Player.RegisterPrefab("box", box);
		// Each object a level file names: a target stands up from its feet with a head and a body to hit.
		string levels = Path.Combine(Player.resourcesFolder, "level");
		// Names come from every level*.txt in the level folder under the resources folder, each
		// being a record's text before its first '*'.
		foreach (string file in Directory.Exists(levels) ? Directory.GetFiles(levels, "level*.txt") : new string[0]) {
			foreach (string record in File.ReadAllText(file).Split('#')) {
				string name = record.Split('*')[0];
				// Records without '*', the camera road, the scene number and names already
				// registered make nothing, so a name repeated across files gets one prefab.
				if (record.Contains('*') && name != "cameraroad" && name != "sceneNum" && Resources.Load("object/" + name) == null) {
					// Every name starting with box shares the one box prefab, which already has
					// its collider.
					GameObject obj = name.StartsWith("box") ? box : Prefab(name);
					if (name.StartsWith("qi")) {
						obj.AddComponent<Target>();
						// The head box sits 1.6 up at 0.3 each way; the body box sits 0.9 up and
						// is 0.6 wide, 1.1 tall and 0.2 deep.
						Part("hscore", obj, new Vector3(0, 1.6f, 0), new Vector3(0.3f, 0.3f, 0.3f)).AddComponent<BoxCollider>();
						Part("bscore", obj, new Vector3(0, 0.9f, 0), new Vector3(0.6f, 1.1f, 0.2f)).AddComponent<BoxCollider>();
					} else if (obj != box) {
						obj.AddComponent<BoxCollider>();
					}
					Player.RegisterPrefab("object/" + name, obj);
				}
			}
		}
	}

	static GameObject Prefab(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	static GameObject Part(string name, GameObject parent, Vector3 position, Vector3 scale)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = position;
		go.transform.localScale = scale;
		return go;
	}
}
