/*
 * A path segment. In Awake it picks one of its PlaceHolderSet entries at random and passes itself
 * to that set's PopulateObjects. Segments are chained through NextPathComponent.
 * DisableAllObstacles walks the chain forward, while RemoveDependancies acts on this segment
 * alone, freeing its pooled objects and notifying its flying objects.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PathComponent : MonoBehaviour {

	public PlaceHolderSet[] _PlaceHolderSet;
	public WayPointSystem _WayPointSystem;
	public GameObject _ObstacleContainer;

	PathComponent mNextPathComponent;

	[HideInInspector]
	public List< CPoolObject > _PooledObjectList = new List<CPoolObject>( );
	[HideInInspector]
	public List< FlyingObject > _FlyingObjects = new List<FlyingObject>();
	PlaceHolderSet _CurrentPlaceHolderSet;

	void Awake()
	{
		if( _PlaceHolderSet.Length > 0 )
		{
			// The integer Random.Range excludes its upper bound, so three sets give an index from
			// 0 to 2. An empty array leaves _CurrentPlaceHolderSet null, which both clearing
			// methods check for.
			int tIndex               = UnityEngine.Random.Range( 0, _PlaceHolderSet.Length );
			_CurrentPlaceHolderSet      = _PlaceHolderSet[ tIndex ];
			_CurrentPlaceHolderSet.PopulateObjects( this );
		}
	}

	public PathComponent NextPathComponent
	{
		get 
		{
			return mNextPathComponent;
		}
		set
		{
			mNextPathComponent = value;
		}
	}

	public void RemoveDependancies()
	{
		foreach( CPoolObject tObj in _PooledObjectList )
		{
			// Each pooled object is set to Free; the list is then cleared, so a repeated call
			// touches nothing.
			tObj.State = ePoolObjectState.Free;
		}
		_PooledObjectList.Clear();

		foreach( FlyingObject tObj in _FlyingObjects )
		{
			tObj.ParentPathComponentRemoved();
		}
		_FlyingObjects.Clear();

		if( _CurrentPlaceHolderSet != null )
		{
			_CurrentPlaceHolderSet.ClearObstacles();
		}
	}

	public void DisableAllObstacles()
	{
		Debug.Log( "Clear obstacles " + transform.name );
		if( _CurrentPlaceHolderSet != null )
		{
			_CurrentPlaceHolderSet.ClearObstacles();
		}

		if( _ObstacleContainer != null )
		{
			// The container is destroyed along with everything under it.
			Destroy( _ObstacleContainer );
		}

		if( mNextPathComponent != null )
		{
			// The recursion follows NextPathComponent until a segment has none, so every later
			// segment is cleared too.
			mNextPathComponent.DisableAllObstacles();
		}
	}
}
