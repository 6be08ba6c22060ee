/*
 * Spawns pooled pickups and obstacles at the positions of child PlaceHolder markers.
 * PopulateObjects first gathers the markers, then switches on each marker's type to take an object
 * from a named pool handler, move it to the marker and set it Active. Pickups also get a speed and
 * the current path component, while obstacles get the marker's rotation offset and are remembered
 * in a list. ClearObstacles returns those remembered obstacles to their pool and forgets the
 * markers.
 */
using System.Collections.Generic;
using UnityEngine;

public enum ePlaceHolderObjectType
{
    None,
    // Pickups
    FireFly,
    PowerUp_2X,
    PowerUp_Butterfly,
    PowerUp_DoubleJump,
    PowerUp_Invincibility,
    // Static Obstacles
    Obstacle_TotemStone_Full,
    Obstacle_TotemStone_Half,
    Obstacle_Tentacle,
    Obstacle_CarnivorousPlant,
    Obstacle_Bridge,
    Obstacle_Mushroom,
    Obstacle_Rock1,
    Obstacle_Rock2,
    Obstacle_Slide,
    // Dynamic Obstacles
    Obstacle_MonsterTree,
    Obstacle_CrystalRock,
    // Nothing placed
    Road
}

public class PlaceHolderSet : MonoBehaviour
{
    public int _Difficulty;

    /// <summary>
    /// Path handed to each placed firefly and power-up so they move along it; replaced on every
    /// PopulateObjects call.
    /// </summary>
    PathComponent mPathComponent;
    /// <summary>
    /// Markers found by PopulateObjects; emptied only by ClearObstacles, so a second
    /// PopulateObjects without it places the earlier markers again.
    /// </summary>
    List<PlaceHolder> mPlaceHolders = new List<PlaceHolder>();
    /// <summary>
    /// Objects placed with pStatic true, kept so ClearObstacles can set them Free.
    /// </summary>
    List<CPoolObject> mPooledObjectList = new List<CPoolObject>();


    public void PopulateObjects(PathComponent pPathComponent)
    {
        mPathComponent = pPathComponent;

        // Iterating a Transform visits only direct children, not deeper descendants.
        foreach (Transform tPossiblePlaceholderTransform in this.transform)
        {
            PlaceHolder tPlaceHolder = tPossiblePlaceholderTransform.GetComponent<PlaceHolder>();

            if (tPlaceHolder != null)
            {
                mPlaceHolders.Add(tPlaceHolder);
            }
        }

        // Types None and Road match no case, so such markers place nothing.
        foreach (PlaceHolder tPlaceHolder in mPlaceHolders)
        {
            switch (tPlaceHolder._Type)
            {
                // Pickups
                case ePlaceHolderObjectType.FireFly: PlaceFireFly(tPlaceHolder.transform.position, 18.0f); break;
                // All four power-up types go through the same pool in PlacePowerUp; the marker's
                // type is not passed on.
                case ePlaceHolderObjectType.PowerUp_2X: PlacePowerUp(tPlaceHolder.transform.position, 18.0f); break;
                case ePlaceHolderObjectType.PowerUp_Butterfly: PlacePowerUp(tPlaceHolder.transform.position, 18.0f); break;
                case ePlaceHolderObjectType.PowerUp_DoubleJump: PlacePowerUp(tPlaceHolder.transform.position, 18.0f); break;
                case ePlaceHolderObjectType.PowerUp_Invincibility: PlacePowerUp(tPlaceHolder.transform.position, 18.0f); break;
                // Static Obstacles
                case ePlaceHolderObjectType.Obstacle_TotemStone_Full: PlacePooledObjectAtPosition(tPlaceHolder.transform.position, tPlaceHolder._RotationOffset, "TotemFullPoolHandler", true); break;
                case ePlaceHolderObjectType.Obstacle_TotemStone_Half: PlacePooledObjectAtPosition(tPlaceHolder.transform.position, tPlaceHolder._RotationOffset, "TotemHalfPoolHandler", true); break;
                case ePlaceHolderObjectType.Obstacle_Tentacle: PlacePooledObjectAtPosition(tPlaceHolder.transform.position, tPlaceHolder._RotationOffset, "TentacleObstPoolHandler", true); break;
                case ePlaceHolderObjectType.Obstacle_CarnivorousPlant: PlacePooledObjectAtPosition(tPlaceHolder.transform.position, tPlaceHolder._RotationOffset, "CarnivorousPlantPoolHandler", true); break;
                case ePlaceHolderObjectType.Obstacle_Bridge: PlacePooledObjectAtPosition(tPlaceHolder.transform.position, tPlaceHolder._RotationOffset, "BridgePoolHandler", true); break;
                case ePlaceHolderObjectType.Obstacle_Mushroom: PlacePooledObjectAtPosition(tPlaceHolder.transform.position, tPlaceHolder._RotationOffset, "BouncyMushroomPoolHandler", true); break;
                case ePlaceHolderObjectType.Obstacle_Rock1: PlacePooledObjectAtPosition(tPlaceHolder.transform.position, tPlaceHolder._RotationOffset, "Rock1PoolHandler", true); break;
                case ePlaceHolderObjectType.Obstacle_Rock2: PlacePooledObjectAtPosition(tPlaceHolder.transform.position, tPlaceHolder._RotationOffset, "Rock2PoolHandler", true); break;
                case ePlaceHolderObjectType.Obstacle_Slide: PlacePooledObjectAtPosition(tPlaceHolder.transform.position, tPlaceHolder._RotationOffset, "SlidePoolHandler", true); break;
                // Dynamic Obstacles
                case ePlaceHolderObjectType.Obstacle_MonsterTree: PlacePooledObjectAtPosition(tPlaceHolder.transform.position, tPlaceHolder._RotationOffset, "MonsterTreePoolHandler", true); break;
                case ePlaceHolderObjectType.Obstacle_CrystalRock: PlacePooledObjectAtPosition(tPlaceHolder.transform.position, tPlaceHolder._RotationOffset, "CrystalRockPoolHandler", true); break;
            }
        }
    }

    void PlaceFireFly(Vector3 pPos, float pSpeed)
    {
        CPoolHandler tPoolHandler = CPoolHandlerManager.Instance.GetHandler("FireFlyPoolHandler");
        CPoolObject tPoolObject = tPoolHandler.GetPooledObject();

        // A null pooled object leaves this marker empty with no retry.
        if (tPoolObject != null)
        {
            tPoolObject.transform.position = pPos;
            FireFly tFireFly = tPoolObject.GetComponent<FireFly>();
            tFireFly.Speed = pSpeed;
            tFireFly.CurrentPath = mPathComponent;
            // Activation comes after position, speed and path are set.
            tPoolObject.State = ePoolObjectState.Active;
        }
    }

    void PlacePowerUp(Vector3 pPos, float pSpeed)
    {
        CPoolHandler tPoolHandler = CPoolHandlerManager.Instance.GetHandler("PowerUpPoolHandler");
        CPoolObject tPoolObject = tPoolHandler.GetPooledObject();

        if (tPoolObject != null)
        {
            tPoolObject.transform.position = pPos;
            // GetComponent returns null if the pooled object has no PowerUp, and the next line
            // would then throw.
            PowerUp tPowerUp = tPoolObject.GetComponent<PowerUp>();
            tPowerUp.Speed = pSpeed;
            tPowerUp.CurrentPath = mPathComponent;
            tPoolObject.State = ePoolObjectState.Active;
        }
    }

    void PlacePooledObjectAtPosition(Vector3 pPos, Vector3 pRotOffset, string pPoolHandlerName, bool pStatic)
    {
        CPoolHandler tPoolHandler = CPoolHandlerManager.Instance.GetHandler(pPoolHandlerName);
        CPoolObject tPoolObject = tPoolHandler.GetPooledObject();

        if (tPoolObject != null)
        {
            tPoolObject.transform.position = pPos;
            // The offset is added to the object's current local angles rather than replacing them;
            // with current angles (0, 90, 0) and offset (0, 90, 0) the result is (0, 180, 0).
            tPoolObject.transform.localEulerAngles = tPoolObject.transform.localEulerAngles + pRotOffset;
            tPoolObject.State = ePoolObjectState.Active;

            // Objects placed with pStatic false are not tracked, so ClearObstacles cannot free
            // them.
            if (pStatic)
            {
                mPooledObjectList.Add(tPoolObject);
            }
        }
    }

    public void ClearObstacles()
    {
        // Only the tracked obstacles are freed; fireflies and power-ups are left in whatever state
        // they are.
        foreach (CPoolObject tPooledObject in mPooledObjectList)
        {
            tPooledObject.State = ePoolObjectState.Free;
        }

        // Emptying both lists lets the next PopulateObjects start from an empty marker list and
        // track only its own obstacles.
        mPooledObjectList.Clear();
        mPlaceHolders.Clear();
    }
}
