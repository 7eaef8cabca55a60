/*
 * Runs the outdoor ball game. Setup stores the item, area and start position, Start dresses the
 * ball in the item's mesh and materials, and Update makes the animal nearest the ball chase it
 * each frame. When that animal reaches the ball and its follower needs a new target, the item is
 * used, the day's play is recorded and MinigameManager.StopGame destroys this object. OnDestroy
 * then restores the box colliders and sends the animal to its box's outdoor target.
 */
using UnityEngine;

public class DogPlayMinigame : MonoBehaviour
{
	public AnimalTarget ball;

	Vector3 m_ItemPosition;
	AnimalItemDefinition m_Item;
	OutdoorArea area;
	Animal closestAnimal;
	TargetFollower follower;

	/// <summary>
	/// Must run before Start, since CopyModel reads the stored item and position; MinigameManager
	/// calls it right after instantiating the prefab.
	/// </summary>
	public void Setup(AnimalItemDefinition item, OutdoorArea _area, Vector3 itemWorldPosition)
	{
		m_Item = item;
        area = _area;
		m_ItemPosition = itemWorldPosition;
	}

	public void Start()
    {
		CopyModel();
        // Box colliders stay off for the whole game and are turned back on in OnDestroy.
        Game.animalFactory.SetBoxCollidersEnabled(false);
	}

    public void Update()
    {
        Animal closest = area.FindClosestAnimal(ball.transform.position);
        if (closest == null)
        {
            Debug.LogWarning("no animal found for playing...");
            return;
        }
        follower = closest.GetFollower();

		// The same animal as last frame only needs checking for arrival at the ball.
		if (closest == closestAnimal)
        {
            if (follower.IsAtTarget() && follower.target == ball)
            {
                // A kinematic ball with its collider off stays where the animal is standing.
                SetBallEnabled(false);

                if (follower.NeedsNewTarget())
                {
					closestAnimal.UseItem(m_Item);
                    closestAnimal.props.hasPlayedToday = true;

					MinigameManager.StopGame();

                    SaveData.currentData.achievementData.numPlayedBallGame++;
                    Achievements.OnEvent(AchievementType.playedOutside);
                }
            }
        }
        else
        {
            // A different animal is now closest, so the previous one's target is cleared, the
            // ball's physics is switched back on and the new one chases the ball.
            if (closestAnimal != null)
            {
                closestAnimal.GetFollower().target = null;
            }

            closestAnimal = closest;
            SetBallEnabled(true);

            follower = closest.GetFollower();
            follower.target = ball;
            // The speed is set on the ball target, so the ball moves at the chasing animal's run
            // speed.
            follower.target.moveSpeed = closestAnimal.props.runSpeed;
        }
    }

    public void OnDestroy()
    {
        Game.animalFactory.SetBoxCollidersEnabled(true);
		ball.GetComponent<FingerForce>().ReleaseFocus();
		Destroy(ball);
		ball = null;

		// follower is set only after some animal was found near the ball; otherwise no animal is
		// re-targeted.
		if (follower != null)
        {
			AnimalBox box = closestAnimal.GetBox();
			AnimalTarget newTarget = box.GetTargetByType(AnimalTargetType.Outdoor, AnimalTargetType.undef);

			follower.target = newTarget;
		}
	}

	void CopyModel()
    {
		ball.GetComponent<MeshFilter>().mesh = m_Item.mesh;

		var materials = m_Item.materials;
		var renderer = ball.GetComponent<MeshRenderer>();
		renderer.materials = materials.ToArray();

		ball.transform.position = m_ItemPosition;
	}

	void SetBallEnabled(bool _enabled)
    {
        // A missing box collider is tolerated, but the ball must have a Rigidbody.
        var collider = ball.GetComponentInChildren<BoxCollider>();
        if (collider != null)
        {
            collider.enabled = _enabled;
        }

        var body = ball.GetComponent<Rigidbody>();
        body.isKinematic = !_enabled;
	}
}
