/*
 * Drives one scene decoration and its shop record. DecoObject hides or shows the object and its
 * preview particles by DecoState. DecoItemInfo ties a shop id to that object, to its shop entry
 * and to save data. DecoItemInfo.Init resolves the object through Game.decoContainer, so the
 * container must be initialised first. SetState on the info pushes one state to both the scene
 * object and the shop entry.
 */
using UnityEngine;
using System.Collections;

public class DecoObject : MonoBehaviour {
	public string id;
	public DecoType type;
	public DecoTypeSpecial specialType;

	private DecoState state;

	public CameraTarget camTarget { get; protected set; }
	private ParticleSystem particles;

	private Coroutine particlesFunc;

	public void Init() {
		// Find child object for cameraTarget
		Transform target = transform.Find("decoCam");
		if (target != null) {
			camTarget = target.GetComponent<CameraTarget>();
		}

		// Hide camera target
		if (camTarget != null) {
			camTarget.gameObject.SetActive(false);
		}
		else {
			Debug.LogWarning("deco " + gameObject.name + " has no camTarget!");
		}

		target = transform.Find("decoParticles");
		if (target != null) {
			particles = target.GetComponent<ParticleSystem>();
		}

		if (particles != null) {
			particles.Stop();
			particles.gameObject.SetActive(false);
		}
		else {
			Debug.LogWarning("deco " + gameObject.name + " has no particles!");
		}

		// Re-initialising cancels any pending delayed particle stop.
		if (particlesFunc != null) {
			StopCoroutine(particlesFunc);
		}
	}

	public void SetState(DecoState _state) {
		MuteButton3D mute = GetComponent<MuteButton3D>();

		switch(_state) {
		  default:
		  // Standard, lowCoins and any unlisted state hide the object, so a decoration appears in
		  // the world only while previewed or after purchase.
		  case DecoState.standard:
		  case DecoState.lowCoins:
		    gameObject.SetActive(false);
		    break;
		  case DecoState.preview:
	            if (particles != null)
                    {
                        particles.gameObject.SetActive(true);
                        particles.Play();
                    }
		    
		    gameObject.SetActive(true);

		    if (mute != null) {
			mute.SetEnabled(false);
		    }
		    break;
		  case DecoState.purchased:
		    gameObject.SetActive(true);

		    // state still holds the previous value here, so this branch runs only on the change
		    // into purchased, not when purchased is set again.
		    if (mute != null && state != DecoState.purchased) {
			mute.SetEnabled(false);
		    }
		    break;
		}

		state = _state;
	}

	public void StopParticlesDelayed() {
		// StartCoroutine cannot run on an inactive GameObject, so hidden decorations are skipped.
		if (gameObject.activeSelf) {
			particlesFunc = StartCoroutine(StopParticles());
		}
	}

	public IEnumerator StopParticles() {
		if (particles == null || !particles.isPlaying) {
			yield break;
		}

		// The particles keep playing for 180 seconds after the shop closes, then stop.
		yield return new WaitForSeconds(180);

		particles.Stop();

		particlesFunc = null;
	}
}


[System.Serializable]
public class DecoItemInfo {
	public string id;
	public string locaID;
	public int price;
	[System.NonSerialized]
	public DecoObject obj;
	public Sprite icon;
	public int prio;

	public bool Sellable = true;

	[HideInInspector]
	public DecoState state;
	[HideInInspector]
	public bool isNew;
	[HideInInspector]
	public DecoShopEntry shopEntry;

	public int idOld = -1;

	public DecoItemSavedata GetSaveData() {
		DecoItemSavedata save = new DecoItemSavedata();
		// Saved as shown = !isNew, and the loader reverses this when it reads the data back.
		save.SetData(id, state == DecoState.purchased, !isNew);

		return save;
	}

	public void Init() {
		// obj stays null when the id has no match, and later calls that use obj would then fail.
		obj = Game.decoContainer.FindDeco(id);

		if (obj == null) {
			Debug.LogError("Deco " + id + " not found!");
			return;
		}

		obj.Init();
	}

	public DecoShopEntry CreateEntry(GameObject _prefab, Transform _parent, DecoState _state) {
		// An entry is created once and reused, so repeated SetSaveData calls refresh it rather
		// than duplicating the UI.
		if (shopEntry == null) {
			GameObject newEntry	= GameObject.Instantiate(_prefab);
			newEntry.SetActive(true);
			newEntry.transform.SetParent(_parent, false);
			newEntry.name = id;
			newEntry.transform.localScale = Vector3.one;

			shopEntry = newEntry.GetComponent<DecoShopEntry>();
		}

		shopEntry.Init(this);

		obj.SetState(_state);

		return shopEntry;
	}

	public void SetState(DecoState _state) {
		// This overload keeps the current isNew flag.
		SetState(_state, isNew);
	}

	public void SetState(DecoState _state, bool _isNew) {
		state = _state;
		isNew = _isNew;
		obj.SetState(_state);

		if (shopEntry != null) {
			shopEntry.SetState(_state, _isNew);
		}
	}

	public void OnShow(bool _show) {
		if (!_show) {
			obj.StopParticlesDelayed();
		} 
	}
}
