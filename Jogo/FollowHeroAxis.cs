using UnityEngine;

[System.Serializable]
public class FollowHeroAxis : MonoBehaviour {

    GameObject hero;
    GameObject heroBone;
	
    // Use this for initialization
    public void Start () {

        hero = GameObject.FindGameObjectWithTag("HeroController");
        // The y is taken from this bone rather than from the tagged hero root. It is read in
        // LateUpdate, after animation has posed the bone.
        heroBone = GameObject.Find("Armature/hips_main/Bone");
    }
	
    /**
	 * A cada LateUpdate atualiza a posição do objeto com o y do heroi somado a um offset em que a camera ficara mais alta ou mais baixa.
	 */
    public void LateUpdate()
    {
        // Only y follows the hero bone, with a fixed offset of 3.5470147. x and z stay where they
        // are.
        transform.position = new Vector3(transform.position.x, heroBone.transform.position.y + 3.5470147f, transform.position.z);
    }
}
