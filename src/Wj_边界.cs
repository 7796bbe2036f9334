using UnityEngine;

public class Wj_边界 : MonoBehaviour
{
    // Start is called before the first frame update
    private void Start()
    {
        
    }

    // Update is called once per frame
    private void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Anything that enters the boundary trigger is destroyed, whatever side it is on.
        Destroy(collision.gameObject);
    }
}
