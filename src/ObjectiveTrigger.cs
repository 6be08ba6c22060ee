/*
 * Any collider that enters this trigger, player or not, reports _ObjectiveCount of _ObjectiveType
 * to the objective handler.
 */
using UnityEngine;

public class ObjectiveTrigger : MonoBehaviour
{
    public eObjectiveType _ObjectiveType = eObjectiveType.Road;
    public int _ObjectiveCount = 1;

    void OnTriggerEnter( Collider other )
    {
        ObjectiveHandler.Instance.OnObjectiveUpdate( string.Empty + _ObjectiveType, _ObjectiveCount );
    }
}
