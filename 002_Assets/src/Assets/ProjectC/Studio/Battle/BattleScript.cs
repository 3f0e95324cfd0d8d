using UnityEngine;
using A;

// 전투 장면의 전투 (한 번에 하나: instance).
// Q(): 이 전투의 기록 (점수, 서버에 보내는 bsd 의 값들), Q(아군인가): 그 편의 팀.
// battleProcessConfig: 전투 진행 설정, fth(): 다른 (alternate) 이펙트 묶음을 쓰는가.
public partial class BattleScript : MonoBehaviour, GI
{
	public static BattleScript instance;

	// 기록의 값 (FK.Value) 에 더해지는 값
	public static int alpha;

	public GK battleProcessConfig;
	public bool alternateEffects;
	public OO ourTeam;
	public OO enemyTeam;

	private FK record = new FK();

	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	public FK Q()
	{
		return record;
	}

	public OO Q(bool ours)
	{
		return ours ? ourTeam : enemyTeam;
	}

	public bool fth()
	{
		return alternateEffects;
	}

	// 전투가 스스로 시작하는가 (ftm): 켜져 있으면 전투 장면이 열리자마자 시계가 돈다.
	// 튜토리얼은 끄고, QB() 로 멈추고 RB() 로 다시 돌린다.
	public bool battleStart = true;

	// 서버가 정한 난수 씨앗 (실시간 전투는 양쪽이 같은 씨앗으로 같은 전투를 돌린다)
	public int seed;

	// 1 초에 30 틱 (II), 첫 틱은 1000
	private const float TickSeconds = 1f / 30f;
	private int tick = 1000;
	private float tickTime;
	private bool running;
	private System.Random random;

	// 전투 세계의 요소들 (유닛, 함정…): K() 로 들어오고 한 틱마다 UpdateAction
	private readonly System.Collections.Generic.List<TM> elements = new System.Collections.Generic.List<TM>();
	// 이번 틱의 요소들이 다 움직인 뒤에 부를 일들 (J)
	private System.Collections.Generic.List<System.Action> pending = new System.Collections.Generic.List<System.Action>();

	void Start()
	{
		this.running = this.battleStart;
		this.SetUpFromBattleManager();
	}

	void Update()
	{
		if (!this.running)
		{
			return;
		}
		this.tickTime += Time.deltaTime;
		while (this.tickTime >= TickSeconds)
		{
			this.tickTime -= TickSeconds;
			this.Step();
			if (!this.running)
			{
				break;
			}
		}
	}

	// 한 틱: 요소들이 움직인 뒤, 그동안 J() 로 맡겨진 일들을 부른다
	private void Step()
	{
		this.tick++;
		foreach (TM element in new System.Collections.Generic.List<TM>(this.elements))
		{
			element.UpdateAction();
		}
		System.Collections.Generic.List<System.Action> calls = this.pending;
		this.pending = new System.Collections.Generic.List<System.Action>();
		foreach (System.Action call in calls)
		{
			call();
		}
	}

	// 우리 편 팀 (필살 게이지, 룬을 튜토리얼이 본다)
	public KO ftc()
	{
		if (this.ourTeam == null || this.ourTeam.teams == null || this.ourTeam.teams.Length == 0)
		{
			return null;
		}
		return this.ourTeam.teams[0];
	}

	// battleStart 를 정한다
	public void ftm(bool start)
	{
		this.battleStart = start;
	}

	// 전투를 멈춘다 (튜토리얼이 설명하는 동안)
	public void QB()
	{
		this.running = false;
	}

	// 멈춘 전투를 다시 돌린다
	public void RB()
	{
		this.running = true;
	}

	// GI: 지금 틱
	public int I()
	{
		return this.tick;
	}

	// GI: min 부터 max 까지 (max 포함) 의 난수
	public int H(int min, int max)
	{
		return this.Rng().Next(min, max + 1);
	}

	public float H(float min, float max)
	{
		return min + (float)this.Rng().NextDouble() * (max - min);
	}

	private System.Random Rng()
	{
		if (this.random == null)
		{
			this.random = new System.Random(this.seed);
		}
		return this.random;
	}

	// GI: 이번 틱이 끝날 때 부른다
	public void J(System.Action action)
	{
		this.pending.Add(action);
	}

	// GI: 전투 세계에 요소를 들인다
	public void K(TM element)
	{
		this.elements.Add(element);
	}

	public System.Collections.Generic.IEnumerable<TM> M()
	{
		return this.elements;
	}

	// GI: 요소들의 화면 오브젝트가 붙는 곳
	public GameObject N()
	{
		return this.gameObject;
	}

	// GI: 전투의 시간이 멈췄는가
	public bool G()
	{
		return !this.running;
	}

	// 전투가 시작된 뒤 흐른 시간 (초): 결과 화면이 클리어 시간으로 서버에 보낸다
	public int GetBattleTime()
	{
		return (this.tick - 1000) / 30;
	}
}
