/*
 * Lays the run's path along +z from this object's position, one path component after another:
 * the tutorial segment first when the Tutorial preference is on (or not yet set), then
 * _PathComponents[0] (the first plain segment), then plain segments picked at random from the
 * rest. Each new segment becomes the NextPathComponent of the one before. _ComponentsAhead
 * segments are kept ahead of the player; a segment is removed (RemoveDependancies, then destroyed)
 * once the player has passed the end of the segment after it. The run starts in the game state
 * Tutorial with the tutorial segment, else in Play.
 */
using UnityEngine;
using System.Collections.Generic;

public class PathManager : MonoBehaviour {

	#region Variables
	public GameObject _TutorialPathComponent;
	public GameObject[] _PathComponents;
	public float _TutorialComponentLength = 100.0f;
	public float _ComponentLength = 50.0f;
	public int _ComponentsAhead = 3;

	List<PathComponent> mPathComponents = new List<PathComponent>();
	List<float> mEndPositions = new List<float>();
	float mfNextPositionZ;
	bool mbFirstPlainLaid;
	#endregion

	#region Methods
	void Awake() {
		GamePlayVariables._PathManager = this;
		mfNextPositionZ = transform.position.z;
	}

	void Start() {
		bool lbTutorial = !(PlayerPrefs.HasKey(CommonData._Tutorial) && PlayerPrefs.GetInt(CommonData._Tutorial) == 0);
		if(lbTutorial) {
			AddPathComponent(_TutorialPathComponent, _TutorialComponentLength);
			GameHandler.Instance.SetState(eGameState.Tutorial);
		}
		else {
			GameHandler.Instance.SetState(eGameState.Play);
		}
		UpdatePath();
	}

	void Update() {
		UpdatePath();
	}

	void UpdatePath() {
		float lfPlayerZ = GamePlayVariables._Player.transform.position.z;

		while(mPathComponents.Count > 1 && lfPlayerZ > mEndPositions[1]) {
			mPathComponents[0].RemoveDependancies();
			Destroy(mPathComponents[0].gameObject);
			mPathComponents.RemoveAt(0);
			mEndPositions.RemoveAt(0);
		}

		int liAhead = 0;
		for(int i = 0; i < mEndPositions.Count; i++) {
			if(mEndPositions[i] > lfPlayerZ) {
				liAhead++;
			}
		}
		for(; liAhead < _ComponentsAhead; liAhead++) {
			AddPathComponent(NextPlainPathComponent(), _ComponentLength);
		}
	}

	GameObject NextPlainPathComponent() {
		if(!mbFirstPlainLaid || _PathComponents.Length == 1) {
			mbFirstPlainLaid = true;
			return _PathComponents[0];
		}
		return _PathComponents[Random.Range(1, _PathComponents.Length)];
	}

	void AddPathComponent(GameObject pPrefab, float pLength) {
		Vector3 lvPosition = new Vector3(transform.position.x, transform.position.y, mfNextPositionZ);
		GameObject lObject = Instantiate(pPrefab, lvPosition, pPrefab.transform.rotation) as GameObject;
		PathComponent lPathComponent = lObject.GetComponent<PathComponent>();

		if(mPathComponents.Count > 0) {
			mPathComponents[mPathComponents.Count - 1].NextPathComponent = lPathComponent;
		}
		mPathComponents.Add(lPathComponent);
		mfNextPositionZ += pLength;
		mEndPositions.Add(mfNextPositionZ);
	}
	#endregion
}
