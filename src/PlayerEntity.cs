using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// The player's helicopter: carries the bombs and ends the mission, failed when the player's
/// HealthController dies, won once no enemy is left.
/// </summary>
public class PlayerEntity : MonoBehaviour {
	public const int TUTORIAL_BOMBS = 3;

	public float bombBlastRadius = 15f;

	private int bombCount;
	private bool enemySeen;
	private bool missionOver;

	void Awake () {
		Scorecard.GetInstance().Reset();
		Constants.currentCash = 0;
		Constants.currentCoin = 0;
		RefillBombs();
	}

	void Update () {
		if (missionOver) return;
		HealthController health = GetComponent<HealthController>();
		if (health != null && health.health <= 0) {
			EndMission(false);
		} else if (GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_ENEMY) != null) {
			enemySeen = true;
		} else if (enemySeen) {
			EndMission(true);
		}
	}

	void EndMission (bool won) {
		missionOver = true;
		Scorecard score = Scorecard.GetInstance();
		RewardSystem reward = RewardSystem.GetInstance();
		FindObjectOfType<UIManager>().GotoFailComplete(reward.GetMissionScore(won), score.GetDestructionScore(),
			Constants.currentCash, 0, score.GetXP(), Constants.currentCoin, reward.GetCashReward(won),
			won ? FailCompleteUIManager.WinFailContext.WIN : FailCompleteUIManager.WinFailContext.FAIL);
	}

	public int GetBombCount () {
		return bombCount;
	}

	// Whether the helicopter carries bombs at all.
	public bool HasBombs () {
		return WorkshopUIManager.GetBombCapacity() > 0;
	}

	public bool AreBombsFull () {
		return bombCount >= WorkshopUIManager.GetBombCapacity();
	}

	public void RefillBombs () {
		bombCount = WorkshopUIManager.GetBombCapacity();
	}

	public void SetBombCountForTutorial () {
		bombCount = TUTORIAL_BOMBS;
	}

	// The bomb button: the bomb lands on the first collider along the aim the rockets are fired on,
	// and its blast hurts every HealthController but the player's, and the boss parts.
	public void DropBomb () {
		if (bombCount <= 0) return;
		bombCount--;
		FindObjectOfType<HUDHandler>().updateBombText();
		Transform aim = FindObjectOfType<NewCameraController>().AmosArray[2];
		RaycastHit hit;
		if (!Physics.Raycast(aim.position, aim.forward, out hit, Mathf.Infinity)) return;
		HealthController own = GetComponent<HealthController>();
		foreach (Collider c in Physics.OverlapSphere(hit.point, bombBlastRadius)) {
			HealthController health = c.GetComponent<HealthController>();
			if (health != null && health != own) health.getHitWithDamage(Constant.BOMB_DAMAGE);
			TankPartCollision part = c.GetComponent<TankPartCollision>();
			if (part != null) part.onBombCollisionEffect(hit.collider);
		}
	}
}
