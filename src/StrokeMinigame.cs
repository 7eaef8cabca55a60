/*
 * Stroking or brushing minigame. Setup sends the animal to its stroke target, attaches the
 * particle effect to it and switches the camera and UI. While enabled, it listens to scene drags:
 * each move over the animal adds its length, in screen fractions, to strokeDistance. Reaching
 * maxStroke applies the item or nonItemStrokeProperties, records the day's stroke and stops the
 * game. Each frame, a ring buffer of recent drag lengths sets the animal's animation speed, and
 * OnDestroy restores the animation, camera and UI.
 */
using UnityEngine;

public class StrokeMinigame : MonoBehaviour
{
    private Animal animal;
    private AnimalItemDefinition m_Item;

    public ParticleSystem strokeEffect;
    public Sprite brushIcon;

    /// <summary>
    /// True when Setup got an item. Completion then uses the item and marks brushing; otherwise it
    /// applies nonItemStrokeProperties and marks stroking.
    /// </summary>
    private bool strokeWithItem;

    private bool gameActive;

    private int lastFingerIndex;
    private bool fingerMoved;
    /// <summary>
    /// Ring buffer of the last 20 drag lengths, with a zero added for each frame without movement;
    /// lastFingerIndex is the next slot to write.
    /// </summary>
    private float[] fingerDeltas = new float[20];

    private float sensitivity = 20f;
    private float minAnimSpeed = 0.3f; // minimum anim speed

    /// <summary>
    /// Total drag length needed to finish, summed from drag deltas measured as fractions of the
    /// screen.
    /// </summary>
    private float maxStroke = 4f;
    private float strokeDistance;
    private bool heartsSoundPlayed;

    Vector3 lastHitPosition = new Vector3();
    public Properties nonItemStrokeProperties;

    public void Setup(Animal _animal, AnimalItemDefinition item)
    {
        animal = _animal;
        m_Item = item;
        // Queued animations are cleared and skipped before the animal is sent to the stroke
        // target.
        SkipAni();

        AnimalBox box = animal.GetBox();
        var follower = animal.GetFollower();
        follower.target = box.GetTargetByType(AnimalTargetType.StrokeBrush, AnimalTargetType.Pose);

        // attach to animal
        strokeEffect.transform.parent = animal.transform;
        // From here the effect follows the animal, which is why OnDestroy destroys it explicitly.
        strokeEffect.transform.localPosition = Vector3.zero;

        strokeWithItem = item != null;

        // camera
        CamControl.SetMode(CamMode.enter, box.camTargetStroke);
        UISystem.SetState(UIStateID.stroke);
        AnimalAction.StartStroke(item != null, brushIcon);

        animal.SetColliderEnabled(true);
    }

    public void Awake()
    {
        // enable / disable dynamically because store particles don't like that (their special camera guys die)
        strokeEffect.gameObject.SetActive(true);
        strokeEffect.Stop();
    }

    public void Update()
    {
        UpdateFingerSpeedTracking();
    }

    public void OnEnable()
    {
        // These subscriptions pair with OnDisable, so a disabled or destroyed game gets no more
        // drag events.
        SceneInput.onDragBegin += OnDragBegin;
        SceneInput.onDrag += OnDragMove;
        SceneInput.onDragEnd += OnDragEnd;
    }

    public void OnDisable()
    {
        SceneInput.onDragBegin -= OnDragBegin;
        SceneInput.onDrag -= OnDragMove;
        SceneInput.onDragEnd -= OnDragEnd;
    }


    void StartGame()
    {
        gameActive = true;
        strokeEffect.Play();
    }

    public void OnDragBegin(Vector2 _fingerPos, Vector2 _delta, IClickable _obj)
    {
        AnimalAction.OnDrag(_fingerPos);
        // A drag start plays the effect even when the finger is off the animal; progress counts
        // only in OnDragMove.
        StartGame();
    }

    public void OnDragMove(Vector2 _fingerPos, Vector2 _delta, IClickable _obj)
    {
        AnimalAction.OnDrag(_fingerPos);
        // Off the animal, emission drops to zero and the move adds no distance.
        if (!IsFingerOverAnimal(_fingerPos))
        {
            // don't spawn any hearts if Touch isn't close to animal
            var em = strokeEffect.emission;
            em.rateOverTime = new ParticleSystem.MinMaxCurve(0f);
            return;
        }
        if (!gameActive)
        {
            StartGame();
        }

        if (gameActive)
        {
            strokeEffect.transform.position = lastHitPosition;
            var em = strokeEffect.emission;
            em.rateOverTime = new ParticleSystem.MinMaxCurve(7f);
            // Dividing by the screen size makes progress independent of resolution: a 540-pixel
            // horizontal drag on a 1080-pixel-wide screen adds 0.5, so eight such drags reach
            // maxStroke of 4.
            _delta.x /= Screen.width;
            _delta.y /= Screen.height;
            float deltaLength = _delta.magnitude;

            AddFingerDelta(deltaLength);

            strokeDistance += deltaLength;

            fingerMoved = true;

            // Progress runs from 0 toward 1 as strokeDistance approaches maxStroke.
            AnimalAction.SetProgress(strokeDistance / maxStroke);


        }

        // The sound plays once per game, when the distance first reaches 0.3.
        if(!heartsSoundPlayed && strokeDistance >= 0.3f)
		{
            heartsSoundPlayed = true;
			SoundPlayer.Instance.Play(ESound.PET_STROKE);
        }

		if (strokeDistance >= maxStroke) {
            // really fully stroked
            if (strokeWithItem) {
                animal.UseItem(m_Item);
                animal.props.gotBrushedToday = true;
            }
            else {
                animal.props.properties.Apply(nonItemStrokeProperties);
                animal.props.gotStrokedToday = true;
            }

            // StopGame destroys this object only at the end of the frame, so the achievement lines
            // below still run with the final distance.
            MinigameManager.StopGame();

            SaveData.currentData.achievementData.totalStrokeDistance += strokeDistance;
            Achievements.OnEvent(AchievementType.StrokeMeter, strokeDistance);
        }
    }

	public void OnDragEnd(Vector2 _fingerPos, GameObject _target, IClickable _obj)
    {
        strokeEffect.Stop();
        AnimalAction.OnDragEnd();
	}

    bool IsFingerOverAnimal(Vector2 _fingerPos)
    {
        Clickable clickable = null;
        GameObject hit = SceneInput.Raycast((int)_fingerPos.x, (int)_fingerPos.y);
        if (hit != null) {
            clickable = hit.GetComponent<Clickable>();
        }

        if (clickable != null) {
            // lastHitPosition updates on any Clickable hit, even another animal's; only the return
            // value checks the target.
            lastHitPosition = SceneInput.hitInfo.point;
            // this is a dirty hack. Raycast has a hit point 0.1 below the animal.. what should I say. so I pull it forward
            // and it seems to fit
            lastHitPosition += CamControl.instance.cam.cam.transform.forward * -0.1f; 
        }

        return clickable != null && clickable.target == animal;
    }

    /// <summary>
    /// Mean of all 20 slots with zeros included: ten slots at 0.02 and ten at 0 give 0.01.
    /// </summary>
    float GetFingerSpeed()
    {
        float rv = 0f;
        for (int i = 0; i < fingerDeltas.Length; ++i)
        {
            rv += fingerDeltas[i];
        }
        rv /= fingerDeltas.Length;
        return rv;
    }

    void AddFingerDelta(float _delta)
    {
        fingerDeltas[lastFingerIndex] = _delta;
        ++lastFingerIndex;
        if (lastFingerIndex >= fingerDeltas.Length)
        {
            lastFingerIndex = 0;
        }
    }

    public void UpdateFingerSpeedTracking()
    {
        // Each frame without drag movement pushes a zero, so after 20 still frames the speed falls
        // to minAnimSpeed.
        if (!fingerMoved)
        {
            AddFingerDelta(0f);
        }
        fingerMoved = false;

        float animSpeed = 1f;
        if (gameActive)
        {
            // A mean of 0.01 gives 0.01 × 20 + 0.3 = 0.5; outside an active game the speed stays
            // 1.
            animSpeed = (GetFingerSpeed() * sensitivity) + minAnimSpeed;
        }

        if (animal != null) {
            // The animal must carry an Animation component.
            foreach (AnimationState state in animal.gameObject.GetComponent<Animation>()) {
                // adjust speed so it is nearly the same as the finger is moving
                state.speed = animSpeed;
            }
        }
    }

    public void OnDestroy()
    {
        // Clearing gameActive first makes the UpdateFingerSpeedTracking call below set every
        // animation state back to speed 1.
        gameActive = false;
        if (strokeEffect != null)
        {
            // The effect was reparented to the animal, so it is destroyed here rather than with
            // this object.
            GameObject.Destroy(strokeEffect.gameObject);
            strokeEffect = null;
        }

        SkipAni();

        UpdateFingerSpeedTracking();

        AnimalAction.EndStroke();
        UISystem.SetState(UIStateID.box);

        if (animal != null)
        {
            CamControl.SetMode(CamMode.enter, animal.GetBox().camTargetEnter);
            // The camera returns to the box's enter view and the animal is placed at its pose
            // target.
            animal.SetToTarget(animal.GetBox().GetTargetByType(AnimalTargetType.Pose));
        }
    }

    void SkipAni()
    {
        if (animal != null) {
            // Needs an AnimationQueue on the animal; nothing happens while no animal is set.
            var que = (AnimationQueue)animal.GetComponent(typeof(AnimationQueue));
            que.ClearQueue();
            que.SkipAnimation();
        }
    }
}
