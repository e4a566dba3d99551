/*
 * Moves the object back and forth along local x, y or both, reversing when it passes Kadouiki
 * units either side of its start position.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mover : MonoBehaviour
{
    [SerializeField] private bool kadouHoukou_x = true;
    [SerializeField] private bool kadouHoukou_y = false;
    [SerializeField] private float Kadouiki = 3f;
    [SerializeField] private int Houkou = 1;
    [SerializeField] private int Speed = 1;

    private Vector3 StartPos;
    // Start is called before the first frame update
    void Start()
    {
        StartPos = this.gameObject.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 pos = this.gameObject.transform.position;

        if (kadouHoukou_x)
        {
            // The bounds are checked before moving, so it overshoots by up to one frame's step.
            // For example, with start x 0 and Kadouiki 3 it moves right until past 3, then left
            // until past -3.
            if(pos.x > StartPos.x + Kadouiki)
            {
                Houkou = -1;
            }

            if (pos.x < StartPos.x - Kadouiki)
            {
                Houkou = 1;
            }
            transform.Translate(Speed * Houkou * Time.deltaTime, 0, 0);
        }
        if (kadouHoukou_y)
        {
            if (pos.y > StartPos.y + Kadouiki)
            {
                Houkou = -1;
            }

            if (pos.y < StartPos.y - Kadouiki)
            {
                Houkou = 1;
            }
            transform.Translate(0, Speed * Houkou * Time.deltaTime, 0);
        }
    }
}
