using System;
using UnityEngine;

// 로비 맵 위를 걸어 다니는 영웅 하나: 제 위치(currentPosition, 1/1000 단위)와 애니메이션을 가진다
public class UnitPiece : PieceObject
{
	// 영웅 오브젝트의 위치와 터치 영역
	public class PhsObject
	{
		private readonly GameObject target;

		public PhsObject(GameObject target)
		{
			this.target = target;
		}

		public Vector3 GetPosition()
		{
			return target.transform.position;
		}

		// 터치 영역: 영웅의 크기만 한 상자 (위치 기준; WorldMap2 는 터치 점을 영웅 위치에 대해 잰다)
		public Bounds GetColliderBounds()
		{
			return new Bounds(Vector3.zero, target.transform.localScale);
		}
	}

	public UnitInfo unit;
	public PhsObject piecePhsObject;
	public string animationName = string.Empty;
	public int currentPosition;

	private UNIT_ANIMATION currentAnimation = UNIT_ANIMATION.IDLE;
	private int walkSpeed;
	private int destination;
	private Action onArrived;

	public UnitPiece(UnitInfo unit, GameObject gameObject, int position) : base(gameObject)
	{
		this.unit = unit;
		this.piecePhsObject = new PhsObject(gameObject);
		this.currentPosition = position;
		this.destination = position;
		this.SetAnimation(UNIT_ANIMATION.IDLE);
	}

	public void SetAnimation(UNIT_ANIMATION animation)
	{
		this.currentAnimation = animation;
		this.animationName = animation == UNIT_ANIMATION.WALK ? "walk" : "idle";
		Animation anim = this.gameObject.GetComponent<Animation>();
		if (anim != null)
		{
			anim.Play(this.animationName);
		}
	}

	// 걷기 외의 동작(공격, 스킬 등)을 하는 중인가
	public bool IsPlayingAction()
	{
		return this.currentAnimation != UNIT_ANIMATION.IDLE && this.currentAnimation != UNIT_ANIMATION.WALK;
	}

	// speed 의 빠르기로 delta 만큼 떨어진 곳을 향해 걷는다 (그 곳에 닿으면 onArrived)
	public void WalkTo(int speed, int delta, int y, int z, int delay, bool relative, Action onArrived)
	{
		this.walkSpeed = speed;
		this.destination = relative ? this.currentPosition + delta : delta;
		this.onArrived = onArrived;
	}

	public override void Step(float deltaTime)
	{
		if (this.walkSpeed != 0 && this.currentPosition != this.destination)
		{
			int step = Mathf.Min(this.walkSpeed, Mathf.Abs(this.destination - this.currentPosition));
			this.currentPosition += this.destination > this.currentPosition ? step : -step;
			this.walkSpeed = 0;
			Vector3 pos = this.gameObject.transform.localPosition;
			this.gameObject.transform.localPosition = new Vector3(this.currentPosition / 1000f, pos.y, pos.z);
			if (this.currentPosition == this.destination && this.onArrived != null)
			{
				Action arrived = this.onArrived;
				this.onArrived = null;
				arrived();
			}
		}
	}
}
