/*
 * Acts as a persistent singleton hub for the game's UI. Awake stores it in Self, keeps it across
 * scene loads, builds one stats record per role and records each role's starting fighting power.
 * Role stats come from Data's saved levels plus weapon and pet bonuses through getWeaponProperty
 * and getAllPetPrperty, which also feed UI readouts when asked to scale the critical rate. Each
 * frame, Update sends Escape to the PanelAction stack that panels such as VIPPanel push on enable
 * and pop on disable, switches multi-touch with the gameplay state, refills stamina and counts
 * down the chapter time limit. UiPos is a page history, and its top entry picks the log page name
 * and the panel that shows gifts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using Start;
using CapterPanel;
using RoleSelect;
using WinPanel;
using GamePanel;
using DoubleGift;
using WeaponSelect;


public class UiMgr : MonoBehaviour
{

	#region//////////数值
	[Serializable]
	public class Weapon
	{
		public Transform[] Weapons;
	}


	[Serializable]
	public class SkillAudio
	{
		public AudioClip[] audioClips;
	}

	/// <summary>
	/// Per-role combat snapshot filled by setFightingPower; FightingPower is derived from the other
	/// fields.
	/// </summary>
	[Serializable]
	public class savaData
	{
		public int curHp;
		public float damage;
		public float defense;
		public float arp;
		public float critical;
		public float curSkillHurt;
		public int FightingPower;
	}


	[Serializable]
	public class Propertys
	{
		public int BaseValue;
		public int MaxValue;
	}

	/// <summary>
	/// Per-role tuning, indexed like playerStats. WeaponProperty is indexed by weapon slot in
	/// getWeaponProperty, and powerCoeffi scales the fighting power sum.
	/// </summary>
	[Serializable]
	public class playerProperty
	{
		public float maxDefenseBase;
		public float DefenseAddWithLevel;
		public float maxSkillHurtBase;
		public float SkillHurtAddWithLevel;
		public weaponProperty[] WeaponProperty;

		public float powerCoeffi;
		public int RoleMaxlevel;
		
		public Propertys HP;
		public Propertys SkillHurt;
		public Propertys Defense;
	}

	[Serializable]
	public class weaponProperty
	{
		public float arpBase;
		public float arpAddWithLevel;
	}

	public enum DialogueEnum
	{
		StartDia,
		EndDia,
		BossDia,
		TriggerDia
	}

	public enum SpeakerEnum
	{
		BoLuoMeiZi,
		BoLuoZhanBao,
		XiangChengZhanBao,
		HuoLongGuo
	}

	[Serializable]
	public class WordWithEnum
	{
		public SpeakerEnum speaker;

		[TextArea(1, 2)] public string word;
	}

	[Serializable]
	public class dialogue
	{
		public WordWithEnum[] start;
		public WordWithEnum[] end;
		public WordWithEnum[] boss;
		public WordWithEnum[] trigger;
	}


	[Serializable]
	public class OneWeaponCost
	{
		public int[] UpgradeCosts;
	}

	[Serializable]
	public class PlayerWeaponCost
	{
		public OneWeaponCost[] oneWeaponCosts;
	}

	public PlayerWeaponCost[] playerWeaponCosts;

	public upPetNeedCost[] upPetCost;

	/// <summary>
	/// Indexed by role number, so it needs at least as many entries as playerStats has (four), or
	/// setFightingPower goes out of range.
	/// </summary>
	public playerProperty[] PlayerProperty;


	#endregion

	#region //////////参数

	/// <summary>
	/// Assigned in Awake; the other classes here reach the manager only through it, so it is null
	/// until that Awake has run.
	/// </summary>
	public static UiMgr Self;

	public Camera UICamera;

	public GameObject eventSystem;

	/// <summary>
	/// Each digit set is indexed by a digit value from SetImageNumber, so each needs ten sprites,
	/// for 0 through 9.
	/// </summary>
	public Sprite[] YellowNumSprites;
	public Sprite[] RedNumSprites;
	public Sprite[] WhiteNumSprites;
	public Sprite[] GreenNumSprites;
	public Sprite[] YellowNum2Sprites;
	public Sprite[] PurpleNumSprites;

	/// <summary>
	/// ui
	/// </summary>
	public RoleSelectPanel roleSelectPanel;

	public WeaponSelectPanel weaponSelectPanel;
	public PetSelect.PetSelectPanel petSelectPanel;
	public Strong.StrongPanel strongPanel;
	public Mall.MallCenter mallCenter;
	public MaoPanel maoPanel;
	public XGPanel xgPanel;
	public PetBagPanel petBagPanel;
	public XCPanel xcPanel;
	public VIPPanel vipPanel;
	public Seven seven;

	public PickUpPanel pickUpPanel;

	public Dialogue dialogueTF;
	public SGPanel sgPanel;
	public WGPanel wgPanel;
	public GBPanel gbPanel;
	public GameRewardPanel gamerewardPanel;
	public SPPanel spPanel;
	public CzPanel czPanel;
	public ThPanel thPanel;
	public PopupGiftPanel popupGiftPanel;
	public DoubleGift.DoubleGift doubleGift;
	public GamePanel.GamePanel gamePanel;

	public DeadTop deadTop;

	public CapterPanel.CapterPanel CapterPanelTF;
	public TeachPanel teachPanel;
	public StartPanel startPanel;
	public LoadPanel loadPanel;
	public UpPanel upSuccessPanel;
	public AchievePanel achievePanel;
	public SecondSure secondSurePanel;
	public TipPanel tipPanel;
	public TimeLimit timeLimit;
	public TipMessage tipMessage;
	public RecommdItem recommdItemPanel;

	public WinPanel.WinPanel GameWinPanelTF;

	public Transform[] RolesPre;
	public Transform[] FruitPre;

	[Header("拥有购买引导的界面弹出概率")] [NonSerialized]
	public bool IsCanPopUp = false;

	[NonSerialized] public bool IsSecondSure;
	[NonSerialized] public bool isFromStrong;
	[NonSerialized] public bool isFromWinPanel;
	[NonSerialized] public bool isShowBagsInWin;
	[NonSerialized] public bool isShowBtnInWin;
	[NonSerialized] public bool isShowRMBAfterDead;
	[NonSerialized] public bool isShowBuyAfterUse;
	[NonSerialized] public bool isShowWGFirstBuy;
	[NonSerialized] public bool isShowWeaponTeach;
	[NonSerialized] public bool isShowLimitInWin;
	[NonSerialized] public bool isShowLimitInWeapon;
	[NonSerialized] public bool IsCanBuyPlayerGift;
	[NonSerialized] public bool isCanShowBigCharge;
	[NonSerialized] public bool isRoleShowSgPanal;
	[NonSerialized] public bool isShowPetBag;
	[NonSerialized] public bool isShowWeaponBag;
	[NonSerialized] public bool isLevelShowSgPanal;
	[NonSerialized] public bool isShowSmallPriceBag;
	[NonSerialized] public bool isStringentPrice;
	[Header("武器升级需要的金币")] [Space] [Header("宠物数字")] public GameObject[] petPrefs;

	[Header("*自动切换需要达到的洋罐头数量")] [HideInInspector]
	public dialogue[] PlayerDialogues;

	[NonSerialized] public bool isGamePause;

	/// <summary>
	/// Fighting power of each role as computed in Awake; later calls to setFightingPower do not
	/// refresh it.
	/// </summary>
	[Header("玩家一开始的力量")] [NonSerialized]
	public float[] playerOldPower;

	#endregion
	#region //////////

	#region //////////////音乐音效

	[Header("BGM")] public AudioClip uiBgAudioClip;

	[NonSerialized] public AudioClip gameBgAudioClip;

	public AudioClip[] uiBtnAudioClip;

	public AudioClip uiBackBtnAudioClip;

	public AudioClip upGradeAudioClip;

	public AudioClip gameWinAudioClip;

	public AudioClip[] petAudioClip;
	public AudioClip[] FruitAudioClip;

	public SkillAudio[] skillAudios;

	public AudioClip BeforeUpgradeAudioClip;
	public AudioClip BagAudioClip;
	public AudioClip SelectRoleAudioClip;
	public AudioClip UseSkillAudioClip;
	public AudioClip SelectAudioClip;

	public AudioClip blcx_fly_shootClip;
	public AudioClip clx_fly_shootClip;
	public AudioClip lxg_fly_shootClip;
	public AudioClip gbzs_fly_shootClip;

	public AudioClip sound_hero_1Clip;
	public AudioClip sound_hero_2Clip;
	public AudioClip sound_hero_3Clip;

	public AudioClip after_gotClip;

	#endregion

	#region /////面板弹出及系统加载参数

	/// <summary>
	/// Back-action stack. Panels append a close callback when shown and remove the last entry when
	/// hidden. Escape runs only the last entry, so pushes and pops must stay paired or Escape
	/// closes the wrong panel.
	/// </summary>
	[HideInInspector] public System.Collections.Generic.List<System.Action> PanelAction =
		new System.Collections.Generic.List<System.Action>();

	[NonSerialized] public string uId;

	private int PauseNum = 0;

	#endregion

	#region////////////////////////其余 

	/// <summary>
	/// Four slots, one per role. Its length drives the loops in Awake and setFightingPower, so
	/// Data's player arrays and PlayerProperty need at least four entries.
	/// </summary>
	[NonSerialized] public savaData[] playerStats = new savaData[4];

	[NonSerialized] public bool IsAutoFight = false;

	/// <summary>
	/// Scratch values for UpdateStrength, in whole seconds.
	/// </summary>
	private long NowTime;
	private long IntervalTime;

	/// <summary>
	/// Page history. Only its last entry is read by GetCurPage and ShowGift, and both return early
	/// when it is empty.
	/// </summary>
	[NonSerialized] public List<LogUiPos> UiPos = new List<LogUiPos>();

	/// <summary>
	/// Seconds left in the chapter limit. StartCheckTime sets it and CheckGameTime counts it down
	/// while isStartGame is true.
	/// </summary>
	[NonSerialized] public float curRemainGameTime;

	[NonSerialized] public bool isStartGame;

	[NonSerialized] public bool isLogin360;

	[NonSerialized] public bool isDianXin = false;

	#endregion

	#region////////////////特殊参数

	[NonSerialized] public bool isCanCallEvent = true;
	/// <summary>
	/// When false, Escape does nothing, together with the tutorial and payment checks in Update.
	/// </summary>
	[NonSerialized] public bool isCanBack = true;

	/// <summary>
	/// Holds the last value written to Input.multiTouchEnabled, so Update writes the setting only
	/// when it changes.
	/// </summary>
	private bool curIsMultiTouch = true;

	#endregion

	#endregion

	/// <summary>
	/// The stat records are created before setFightingPower fills them, and that call reads
	/// Data.self, so Data must be ready when this Awake runs.
	/// </summary>
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		Self = this;

		for (int i = 0; i < playerStats.Length; i++)
		{
			playerStats[i] = new savaData();
		}

		setFightingPower();
		playerOldPower = new float[playerStats.Length];
		for (int i = 0; i < playerStats.Length; i++)
		{
			playerOldPower[i] = playerStats[i].FightingPower;
		}

		IsAutoFight = false;
	}

	/// <summary>
	/// For each role, HP is the base plus level times the per-level gain plus summed pet HP. Damage
	/// and critical come from the equipped weapon plus pets, and defense and skill damage grow
	/// linearly with level. Fighting power is (HP × 0.5 + damage + defense + arp) × powerCoeffi,
	/// truncated; critical and skill damage do not count. Example: HP 1000, damage 200, defense 50,
	/// arp 30 and coefficient 1.2 give (500 + 200 + 50 + 30) × 1.2 = 936.
	/// </summary>
	public void setFightingPower()
	{
		for (int p = 0; p < playerStats.Length; p++)
		{
			int tLevel = Data.self._savePlayers[p].level;
			int tMaxOneHp = Data.self.players[p].maxHpAddWithLevel;

			playerStats[p].curHp = Data.self.players[p].maxHpBase + (tLevel) * tMaxOneHp;

			// Uses the weapon index and level saved for the role, so saveWeapons must have an
			// entry at weaponI.
			var tempWeaponPower = getWeaponProperty(p,
				Data.self._savePlayers[p].weaponI,
				Data.self._savePlayers[p].saveWeapons[Data.self._savePlayers[p].weaponI].weaponLevel,
				false);
			// Every role receives the same pet total. It is recomputed on each pass, with raw
			// critical rates because isShowUI is false.
			float[] currPetPower = getAllPetPrperty(false);

			playerStats[p].curHp += (int) currPetPower[0];
			playerStats[p].damage = tempWeaponPower[0] + currPetPower[1];
			playerStats[p].critical = tempWeaponPower[1] + currPetPower[2];
			playerStats[p].defense = PlayerProperty[p].maxDefenseBase +
			                         tLevel * PlayerProperty[p].DefenseAddWithLevel + currPetPower[3];
			playerStats[p].curSkillHurt =
				PlayerProperty[p].maxSkillHurtBase + tLevel * PlayerProperty[p].SkillHurtAddWithLevel;
			playerStats[p].arp = tempWeaponPower[2];

			playerStats[p].FightingPower =
				(int) ((playerStats[p].curHp * 0.5f + playerStats[p].damage + playerStats[p].defense +
				        playerStats[p].arp) * PlayerProperty[p].powerCoeffi);
		}
	}

	/// <summary>
	/// Returns damage, critical and armor penetration for one weapon at a level. The level becomes
	/// a step of (level − 1) % 5, so levels 1 and 6 give step 0, and level 0 gives −1 because C#
	/// keeps the sign of the remainder. Example: attackBase 100, weapon index 1, attackAddWithLevel
	/// 10, level 3 gives (100 − 80) × 2 × 2 + 10 × 2 = 100.
	/// </summary>
	public float[] getWeaponProperty(int playerI, int selectWeaponNum, int tempLvl, bool isShowUI)
	{
		float tempDam = 0;
		float tempCri = 0;
		float arp = 0;

		tempLvl = (tempLvl - 1) % 5;
		var currDamage = (Data.self.players[playerI].weapons[selectWeaponNum].attackBase - 80) * (selectWeaponNum + 1) *
		                 2;
		var changeDamage = Data.self.players[playerI].weapons[selectWeaponNum].attackAddWithLevel;

		tempDam = currDamage + changeDamage * tempLvl;

		var curCRate = Data.self.players[playerI].weapons[selectWeaponNum].critRateBase;
		var changeCRate = Data.self.players[playerI].weapons[selectWeaponNum].critRateAddWithLevel;

		tempCri = curCRate + changeCRate * tempLvl;

		// Only critical is scaled for display, by 1000; damage and arp stay raw.
		if (isShowUI)
		{
			tempCri *= 1000;
		}

		arp = PlayerProperty[playerI].WeaponProperty[selectWeaponNum].arpBase +
		      tempLvl * PlayerProperty[playerI].WeaponProperty[selectWeaponNum].arpAddWithLevel;

		return new float[3] {tempDam, tempCri, arp};
	}

	/// <summary>
	/// Sums max HP, attack, critical and defense over every pet at its saved level; pets at level 0
	/// or below add nothing. getPetProperty is called once per stat, so each pet's buffs are
	/// evaluated four times.
	/// </summary>
	public float[] getAllPetPrperty(bool isShowUI)
	{
		float[] tallPetPro = new float[4];
		for (int p = 0; p < Data.self.pets.Length; p++)
		{
			for (int i = 0; i < 4; i++)
			{
				tallPetPro[i] += getPetProperty(p, Data.self.savePetLevels[p], isShowUI)[i];
			}
		}

		return tallPetPro;
	}

	/// <summary>
	/// Returns max HP, attack, critical and defense, in that order. Each buff yields numBase +
	/// level × numAddWithLevel. If a pet has two buffs of one type, the later one replaces the
	/// earlier, and unlisted buff types are skipped.
	/// </summary>
	public float[] getPetProperty(int petI, int tlevel, bool isShowUI)
	{
		if (tlevel <= 0)
		{
			return new float[4];
		}

		float _tmaxHp = 0;
		float _tattack = 0;
		float _tcritical = 0;
		float _tdefense = 0;

		for (int i = Data.self.pets[petI].buffs.Length, j = 0; j < i; j++)
		{
			var curBase = Data.self.pets[petI].buffs[j].numBase;

			var curAdd = Data.self.pets[petI].buffs[j].numAddWithLevel;

			switch (Data.self.pets[petI].buffs[j].type)
			{
				case Buff.Type.MaxHp:
					_tmaxHp = curBase + tlevel * curAdd;
					break;
				case Buff.Type.Attack:
					_tattack = curBase + tlevel * curAdd;
					break;
				case Buff.Type.Critical:
					_tcritical = curBase + tlevel * curAdd;
					if (isShowUI)
					{
						_tcritical *= 1000;
					}

					break;
				case Buff.Type.Defense:
					_tdefense = curBase + tlevel * curAdd;
					break;
				default:
					break;
			}
		}

		return new float[4] {_tmaxHp, _tattack, _tcritical, _tdefense};
	}

	/// <summary>
	/// Writes the decimal digits of number into images from the left, one digit per image, and
	/// hides images beyond the digit count. isCell toggles each image's parent instead of the
	/// image. Example: 105 with five images shows 1, 0, 5 and hides the last two. 12345 with three
	/// images shows 1, 2, 3.
	/// </summary>
	public void SetImageNumber(int number, Image[] images, NumSpriteEnum numSpriteEnum, bool isCell = false, bool isShowZero = false)
	{
		int tempNumSub = number.ToString().Length;
		int[] tempNum = new int[tempNumSub];

		// Forcing this for zero keeps its single digit visible; otherwise 0 would render as
		// nothing.
		isShowZero = number == 0 ? true : isShowZero;

		for (int i = tempNum.Length - 1; i >= 0; i--)
		{
			tempNum[i] = number % 10;
			number /= 10;
		}

		bool isShow = false;
		for (int i = 0; i < images.Length; i++)
		{
			if (i >= tempNum.Length)
			{
				if (isCell)
				{
					images[i].transform.parent.gameObject.SetActive(false);
				}
				else
				{
					images[i].gameObject.SetActive(false);
				}
			}
			else
			{
				// isShow latches after the first visible digit, so inner zeros such as the one in
				// 105 stay visible.
				if (tempNum[i] > 0 || isShowZero || isShow)
				{
					isShow = true;
					images[i].sprite = GetnumberSprite(numSpriteEnum, tempNum[i]);
					if (isCell)
					{
						images[i].transform.parent.gameObject.SetActive(true);
					}
					else
					{
						images[i].gameObject.SetActive(true);
					}
				}
				else
				{
					if (isCell)
					{
						images[i].transform.parent.gameObject.SetActive(false);
					}
					else
					{
						images[i].gameObject.SetActive(false);
					}
				}
			}
		}
	}

	public enum NumSpriteEnum
	{
		Yellow,
		Red,
		White,
		Green,
		Yellow_2,
		Purple
	}

	/// <summary>
	/// Any enum value without a case falls back to the yellow set.
	/// </summary>
	private Sprite GetnumberSprite(NumSpriteEnum numSpriteType, int i)
	{
		switch (numSpriteType)
		{
			case NumSpriteEnum.Yellow:
				return YellowNumSprites[i];

			case NumSpriteEnum.Red:
				return RedNumSprites[i];

			case NumSpriteEnum.White:
				return WhiteNumSprites[i];

			case NumSpriteEnum.Green:
				return GreenNumSprites[i];

			case NumSpriteEnum.Yellow_2:
				return YellowNum2Sprites[i];
			
			case NumSpriteEnum.Purple:
				return PurpleNumSprites[i];
		}

		return YellowNumSprites[i];
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape is ignored during tutorials, while a payment runs, or when isCanBack is off.
			// Otherwise it calls the newest close callback, which for VIPPanel hides the panel and
			// so pops its own entry.
			if (!Self.teachPanel.isTeaching && !Payment.self.isPaying && isCanBack)
			{
				if (PanelAction.Count > 0)
				{
					PanelAction[PanelAction.Count - 1]();
				}
			}
		}

		// Checked every fifth frame. Multi-touch is off whenever the game panel is hidden or time
		// is paused, and on during active play.
		if (Time.frameCount % 5 == 0)
		{
			if (!gamePanel.gameObject.activeSelf || (TimeScale.GetCurIsPause()))
			{
				if (curIsMultiTouch)
				{
					Input.multiTouchEnabled = false;
					curIsMultiTouch = false;
				}
			}
			else
			{
				if (!curIsMultiTouch)
				{
					Input.multiTouchEnabled = true;
					curIsMultiTouch = true;
				}
			}
		}

		UpdateStrength();

		CheckGameTime();
	}

	/// <summary>
	/// Adds one stamina point per full 300 seconds since the saved timestamp, up to 40 for VIP and
	/// 20 otherwise. Example: 1000 seconds elapsed gives +3. At the cap the timestamp follows the
	/// clock, so the time spent full does not count.
	/// </summary>
	private void UpdateStrength()
	{
		// The two branches differ only in the cap needed to enter them, and the inner check clamps
		// an over-full refill. Example: a non-VIP player at 18 after 1000 seconds gets +3 to 21,
		// which is clamped to 20.
		if (Data.self.saveIsVip3 && Data.self.saveStrength < 40)
		{
			// Ticks divided by 10,000,000 give whole seconds, the unit kept as a string in
			// saveStrengthAddTm.
			NowTime = DateTime.Now.Ticks / 10000000;
			IntervalTime = NowTime - Convert.ToInt64(Data.self.saveStrengthAddTm);

			if (IntervalTime >= 300)
			{
				int tNum = (int) (IntervalTime / 300); //每5分钟加一点
				// The stored time moves to now, not forward by tNum × 300. After 1000 seconds, the
				// 100 seconds past the third point do not carry over.
				Data.self.saveStrengthAddTm = NowTime.ToString();
				Data.self.saveStrength += tNum;
				if (Data.self.saveIsVip3)
				{
					if (Data.self.saveStrength > 40)
					{
						Data.self.saveStrength = 40;
					}
				}
				else
				{
					if (Data.self.saveStrength > 20)
					{
						Data.self.saveStrength = 20;
					}
				}

				// Saves only when points were added, not on every frame.
				Data.self.SetSaveData();
			}
		}
		else if (!Data.self.saveIsVip3 && Data.self.saveStrength < 20)
		{
			NowTime = DateTime.Now.Ticks / 10000000;
			IntervalTime = NowTime - Convert.ToInt64(Data.self.saveStrengthAddTm);

			if (IntervalTime >= 300)
			{
				int tNum = (int) (IntervalTime / 300);
				Data.self.saveStrengthAddTm = NowTime.ToString();
				Data.self.saveStrength += tNum;
				if (Data.self.saveIsVip3)
				{
					if (Data.self.saveStrength > 40)
					{
						Data.self.saveStrength = 40;
					}
				}
				else
				{
					if (Data.self.saveStrength > 20)
					{
						Data.self.saveStrength = 20;
					}
				}

				Data.self.SetSaveData();
			}
		}
		else
		{
			Data.self.saveStrengthAddTm = (DateTime.Now.Ticks / 10000000).ToString(); //满体力时不计时
		}
	}

	/// <summary>
	/// Counts down by Tool.deltaTime and only clears isStartGame on expiry, so the remaining time
	/// can end slightly below zero.
	/// </summary>
	private void CheckGameTime()
	{
		if (isStartGame)
		{
			curRemainGameTime -= Tool.deltaTime;
			if (curRemainGameTime <= 0)
			{
				isStartGame = false;
			}
		}
	}

	/// <summary>
	/// Reads the limit of the chapter at Data.self.curChapterI, so that index must be set before
	/// this call.
	/// </summary>
	public void StartCheckTime()
	{
		isStartGame = true;
		curRemainGameTime = ChapterMgr.self.mainChapters[Data.self.curChapterI].limitTime;
	}

	public void goIntoLevel(int level)
	{
		StartCoroutine(StartSelectChapter(level));
	}

	/// <summary>
	/// Waits for the chapter load to finish, then shows the game panel and passes three tutorial
	/// steps to SetCheckAndNextTeach in this order.
	/// </summary>
	IEnumerator StartSelectChapter(int level)
	{
		yield return ChapterMgr.self.SetLoadMainChapter(level);
		Self.gamePanel.gameObject.SetActive(true);
		Self.teachPanel.SetCheckAndNextTeach(TeachPanel.TeachEnum.Start);
		Self.teachPanel.SetCheckAndNextTeach(TeachPanel.TeachEnum.SecondCapter);
		Self.teachPanel.SetCheckAndNextTeach(TeachPanel.TeachEnum.TeachMars);
	}

	private Transform RoleTF;

	/// <summary>
	/// Instantiates the role prefab under RolePos with its local layout kept (worldPositionStays
	/// false). It then hands RTF's RectTransform and the clone's renderers to UiDepth, so RTF needs
	/// a RectTransform. RoleTF keeps only the latest clone.
	/// </summary>
	public Transform CloneRole(int RoleI, Transform RolePos, Transform RTF)
	{
		RoleTF = Instantiate(RolesPre[RoleI]) as Transform;
		RoleTF.SetParent(RolePos, false);
		UiDepth.self.SetChangeRendersDepth(RTF.GetComponent<RectTransform>(), RoleTF.GetComponentsInChildren<Renderer>());
		return RoleTF;
	}

	/// <summary>
	/// Same steps as CloneRole, using the fruit prefabs. FruitTF keeps only the latest clone.
	/// </summary>
	public Transform CloneFruit(int FruitI, Transform FruitPos, Transform RTF)
	{
		FruitTF = Instantiate(FruitPre[FruitI]) as Transform;
		FruitTF.SetParent(FruitPos, false);
		UiDepth.self.SetChangeRendersDepth(RTF.GetComponent<RectTransform>(), FruitTF.GetComponentsInChildren<Renderer>());
		return FruitTF;
	}

	private Transform FruitTF;

	/// <summary>
	/// Adds ParticleIgnoreTimeScale to each particle system under obj, inactive ones included, and
	/// skips those that already have it, so repeated calls add nothing. A null or destroyed obj is
	/// ignored.
	/// </summary>
	public void SetParticleUnscaleTime(GameObject obj)
	{
		if (!obj)
		{
			return;
		}

		var ts = obj.GetComponentsInChildren<ParticleSystem>(true);

		for (int i = 0; i < ts.Length; i++)
		{
			if (!ts[i].gameObject.GetComponent<ParticleIgnoreTimeScale>())
			{
				ts[i].gameObject.AddComponent<ParticleIgnoreTimeScale>();
			}
		}
	}

	public PanelShowTips panelShowTips;

	/// <summary>
	/// Role index 0 to 3 picks that role's shot clip; any other value plays nothing.
	/// </summary>
	public void PlayShootAudio(int playerID)
	{
		switch (playerID)
		{
			case 0:
				Data.self.SetPlayEffectAC(blcx_fly_shootClip);
				break;
			case 1:
				Data.self.SetPlayEffectAC(clx_fly_shootClip);
				break;
			case 2:
				Data.self.SetPlayEffectAC(lxg_fly_shootClip);
				break;
			case 3:
				Data.self.SetPlayEffectAC(gbzs_fly_shootClip);
				break;
		}
	}

	/// <summary>
	/// Index 3 plays the fourth fruit clip, so FruitAudioClip needs at least four entries; other
	/// indices play nothing.
	/// </summary>
	public void PlayBuyAudio(int playerID)
	{
		switch (playerID)
		{
			case 0:
				Data.self.SetPlaySpeakAC(sound_hero_1Clip);
				break;
			case 1:
				Data.self.SetPlaySpeakAC(sound_hero_2Clip);
				break;
			case 2:
				Data.self.SetPlaySpeakAC(sound_hero_3Clip);
				break;
			case 3:
				Data.self.SetPlaySpeakAC(FruitAudioClip[3]);
				break;
		}
	}

	public void PlayAfterBuy()
	{
		Data.self.SetPlayEffectAC(after_gotClip);

	}

	#region 日志系统支持方法 

	/// <summary>
	/// Maps the top of UiPos to a fixed page-name string for logs. An empty history gives null, and
	/// a page not listed gives an empty string.
	/// </summary>
	public string GetCurPage()
	{
		if (UiPos.Count <= 0)
		{
			return null;
		}

		LogUiPos ui = UiPos[UiPos.Count - 1];

		string str = string.Empty;

		switch (ui)
		{
			case LogUiPos.start:
				str = "开始界面";
				break;
			case LogUiPos.selectRole:
				str = "选人界面";
				break;
			case LogUiPos.weaponUp:
				str = "武器升级界面";
				break;
			case LogUiPos.selectCapter:
				str = "选关界面";
				break;
			case LogUiPos.gamePause:
				str = "暂停界面";
				break;
			case LogUiPos.dead:
				str = "死亡界面";
				break;
			case LogUiPos.gamePanel:
				str = "游戏界面";
				break;
			case LogUiPos.pet:
				str = "宠物界面";
				break;
			case LogUiPos.shopPanel:
				str = "商店界面";
				break;
			case LogUiPos.WinPanel:
				str = "胜利界面";
				break;
		}

		return str;
	}

	#endregion

	/// <summary>
	/// Passes isStart to the GiftController on the panel that matches the top of UiPos. The pause
	/// page does nothing, and every other listed panel needs a GiftController component.
	/// </summary>
	public void ShowGift(bool isStart)
	{
		if (UiPos.Count <= 0)
		{
			return;
		}

		LogUiPos ui = UiPos[UiPos.Count - 1];

		switch (ui)
		{
			case LogUiPos.start:
				startPanel.GetComponent<GiftController>().ShowGifts(isStart);
				break;
			case LogUiPos.selectRole:
				roleSelectPanel.GetComponent<GiftController>().ShowGifts(isStart);

				break;
			case LogUiPos.weaponUp:
				weaponSelectPanel.GetComponent<GiftController>().ShowGifts(isStart);
				break;
			case LogUiPos.selectCapter:
				CapterPanelTF.GetComponent<GiftController>().ShowGifts(isStart);
			
				break;
			case LogUiPos.gamePause:
				
				break;
			case LogUiPos.dead:
				deadTop.GetComponent<GiftController>().ShowGifts(isStart);
				break;
			case LogUiPos.gamePanel:
				gamePanel.GetComponent<GiftController>().ShowGifts(isStart);
				break;
			case LogUiPos.pet:
				petSelectPanel.GetComponent<GiftController>().ShowGifts(isStart);
				break;
			case LogUiPos.shopPanel:
				mallCenter.GetComponent<GiftController>().ShowGifts(isStart);
				break;
			case LogUiPos.WinPanel:
				GameWinPanelTF.GetComponent<GiftController>().ShowGifts(isStart);
				break;
		}
	}
}
