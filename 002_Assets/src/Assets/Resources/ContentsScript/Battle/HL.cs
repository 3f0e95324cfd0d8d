using UnityEngine;

namespace A
{
	/// <summary>
	/// 유닛 하나의 애니메이션: 이름, 유닛 (UK), 리소스 ("hero_영웅_직업"), 좌우 방향, 지금의 동작 (FUB) 과 그 진행.
	/// C(Transform) 로 붙인 오브젝트 ("이름") 가 유닛의 모습이며, 그림이 없는 곳에서는 빈 오브젝트다.
	/// B(): 프레임마다 동작을 진행한다, D(진행): 동작의 진행 (0~1) 을 정한다.
	/// </summary>
	public class HL : AL
	{
		// 유닛 머리 위의 체력 막대 (KO 가 붙인다)
		public GameObject aae;
		// 팀 리소스 (UN) 의 aif/aie/aid 가 꺼져 있으면 true
		public bool aaf;
		public bool aag;
		public bool aah;
		// J(): 동작을 멈춘 동안 true, M(): 입힌 색으로 깜빡이는 동안 true
		private bool paused;
		private bool blinking;
		// C(bool, Vector3, float): 크기를 바꾼 채로 남은 시간
		private float scaleTime;

		// child 를 유닛 모습의 path 자리 (없으면 모습 자체) 에 붙인다
		public void C(GameObject child, string path)
		{
			if (child == null || this.root == null)
			{
				return;
			}
			Transform at = this.root.transform.Find(path);
			child.transform.parent = at != null ? at : this.root.transform;
			child.transform.localPosition = Vector3.zero;
		}

		// 동작을 멈춘다 (N() 까지)
		public void J()
		{
			this.paused = true;
		}

		// C(Color32) 로 입힌 색으로 깜빡이기 시작한다 (N() 까지)
		public void M()
		{
			this.blinking = true;
		}

		// 멈춤과 깜빡임을 풀고 동작을 잇는다
		public void N()
		{
			this.paused = false;
			this.blinking = false;
		}

		// 처음 상태로: 서 있는 동작, 멈춤/깜빡임/크기 효과 없음
		public void O()
		{
			this.N();
			this.C(FUB.B, 1f);
			this.C(false, Vector3.one, 0f);
		}

		// enable 이면 모습의 크기를 scale 로 duration 초 동안 바꾸고, 아니면 scale 로 되돌린다 (좌우 방향은 그대로)
		public void C(bool enable, Vector3 scale, float duration)
		{
			this.scaleTime = enable ? duration : 0f;
			if (this.root == null)
			{
				return;
			}
			this.root.transform.localScale = new Vector3(this.flip ? -Mathf.Abs(scale.x) : Mathf.Abs(scale.x), scale.y, scale.z);
		}

		private readonly string name;
		private readonly string resource;
		private readonly bool isUI;
		private readonly UK character;
		private readonly object owner;
		private bool flip;
		private GameObject root;
		private FUB state;
		private float speed = 1f;
		private float time;
		private float progress;
		private Color32 color = new Color32(255, 255, 255, 255);

		public HL(string name, UK character, bool flip, bool isUI) : base(name, true)
		{
			this.root = this.zy;
			this.name = name;
			this.character = character;
			this.resource = character == null ? string.Empty : "hero_" + KYB.C(character.heroIndex) + "_" + KYB.C(character.jobIndex);
			this.flip = flip;
			this.isUI = isUI;
		}

		// 전투의 유닛 (owner: 유닛이 있는 전투)
		public HL(string name, UK character, bool flip, object owner, bool isUI) : this(name, character, flip, isUI)
		{
			this.owner = owner;
		}

		public string Resource
		{
			get { return this.resource; }
		}

		// 동작을 처음부터 speed 의 빠르기로 한다
		public bool C(FUB next, float playSpeed)
		{
			this.state = next;
			this.speed = playSpeed;
			this.time = 0f;
			this.progress = 0f;
			return true;
		}

		public FUB fum()
		{
			return this.state;
		}

		// 아군 쪽을 보게 돌린다
		public void fuh()
		{
			this.flip = !this.flip;
			this.ApplyFlip();
		}

		public void C(Transform parent)
		{
			if (this.root == null)
			{
				this.root = new GameObject(this.name);
			}
			this.root.transform.parent = parent;
			this.root.transform.localPosition = Vector3.zero;
			this.ApplyFlip();
		}

		public void B()
		{
			if (this.scaleTime > 0f)
			{
				this.scaleTime -= Time.deltaTime;
				if (this.scaleTime <= 0f)
				{
					this.C(false, Vector3.one, 0f);
				}
			}
			if (this.paused)
			{
				return;
			}
			this.time += Time.deltaTime * this.speed;
		}

		public void D(float value)
		{
			this.progress = Mathf.Clamp01(value);
		}

		public float Progress
		{
			get { return this.progress; }
		}

		public void C(Color32 value)
		{
			this.color = value;
		}

		public Color32 Color
		{
			get { return this.color; }
		}

		// prefab 을 유닛 모습의 path 자리 (없으면 모습 자체) 에 만든다
		public GameObject fuj(GameObject prefab, string path)
		{
			if (prefab == null)
			{
				return null;
			}
			GameObject made = Object.Instantiate(prefab) as GameObject;
			if (this.root != null)
			{
				Transform at = this.root.transform.Find(path);
				made.transform.parent = at != null ? at : this.root.transform;
				made.transform.localPosition = Vector3.zero;
			}
			return made;
		}

		private void ApplyFlip()
		{
			if (this.root == null)
			{
				return;
			}
			Vector3 scale = this.root.transform.localScale;
			float x = Mathf.Abs(scale.x);
			this.root.transform.localScale = new Vector3(this.flip ? -x : x, scale.y, scale.z);
		}

		// 동작을 바꾼다 (보통의 빠르기)
		public void setState(FUB next)
		{
			this.C(next, 1f);
		}

		// 유닛 모습의 path 자리 (없으면 모습 자체) 의 위치
		public Vector3 fui(string path)
		{
			if (this.root == null)
			{
				return Vector3.zero;
			}
			Transform at = this.root.transform.Find(path);
			return (at != null ? at : this.root.transform).position;
		}

		// 유닛 직업 모델의 종류 (BUB)
		public BUB aad
		{
			get { return this.character.B().B().B; }
		}

		// 유닛 모습의 path 자리 (없으면 모습 자체) 의 Transform
		public Transform C(string path)
		{
			if (this.root == null)
			{
				return null;
			}
			Transform at = this.root.transform.Find(path);
			return at != null ? at : this.root.transform;
		}

		// 공격 동작: 모델 종류가 BUB.C 이면 FUB.E, 아니면 FUB.D (MemberSlotController.unitAnimation 과 같다)
		public FUB getAttackState()
		{
			return this.aad == BUB.C ? FUB.E : FUB.D;
		}

		// 영웅 정보 (UnitInfoController): 동작 하나를 speed 의 빠르기로 한다 (AniType 은 FUB 의 번호)
		public bool doUnityAniSingle(AniType type, float speed)
		{
			return this.C((FUB)(int)type, speed);
		}

		// 누를 때마다 보여 줄 다음 동작 (서 있기 다음부터 차례로 돈다)
		private int aniTurn;

		public AniType getAniTypeCount()
		{
			this.aniTurn = this.aniTurn % (int)AniType.SKILL_8 + 1;
			return (AniType)this.aniTurn;
		}
	}
}
