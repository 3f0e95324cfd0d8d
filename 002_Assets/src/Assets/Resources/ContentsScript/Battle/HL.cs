using UnityEngine;

namespace A
{
	/// <summary>
	/// 유닛 하나의 애니메이션: 이름, 유닛 (UK), 리소스 ("hero_영웅_직업"), 좌우 방향, 지금의 동작 (FUB) 과 그 진행.
	/// C(Transform) 로 붙인 오브젝트 ("이름") 가 유닛의 모습이며, 그림이 없는 곳에서는 빈 오브젝트다.
	/// B(): 프레임마다 동작을 진행한다, D(진행): 동작의 진행 (0~1) 을 정한다.
	/// </summary>
	public class HL
	{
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

		public HL(string name, UK character, bool flip, bool isUI)
		{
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
	}
}
