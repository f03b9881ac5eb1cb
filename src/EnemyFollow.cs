/*
 * Each frame, once the PlayerChecker reports true, moves this object straight toward the checker's
 * target at a set speed.
 */
using UnityEngine;

public class EnemyFollow : MonoBehaviour
{
    [SerializeField] private PlayerChecker checker;
    [SerializeField] private float speed;
    private Transform target;
    private Vector3 difference;
    void Start()
    {
        
    }

    void Update()
    {
        if(checker.result == false)
        {
            return;
        }
        // The target is fetched once and then kept.
        if(target == null)
        {
            target = checker.GetTarget();
        }
        difference = target.position - transform.position;
        // Scaling by deltaTime keeps the speed per second steady, and MoveTowards stops at the
        // target rather than overshooting.
        transform.position = Vector2.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
    }
}
