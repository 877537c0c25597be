/*
 * Component on a scene part that links the part to its MBU and remembers its materials, so that
 * recoverMaterial can restore its opaque or transparent look.
 */
using UnityEngine;

public class MBU_ident : MonoBehaviour {

	public MBU MBU_owner;
    public Material orig_material;
    public Material orig_transparent_material;
	public bool b_is_transparent = false;

    public void setMBU_owner(MBU _MBU_owner)
    {
        MBU_owner = _MBU_owner;
        // The owner's MBU_GO must already be set. The material instance's name ends in "
        // (Instance)"; stripping that suffix gives the asset name, and "<name>_trans" is loaded
        // from Resources/Materials.
        orig_material = _MBU_owner.MBU_GO.renderer.material;
        orig_transparent_material = (Material)Resources.Load("Materials/" + orig_material.name.Replace(" (Instance)", string.Empty) + "_trans");
    }

    public void recoverMaterial()
    {
        if (b_is_transparent)
        {
            gameObject.renderer.material = orig_transparent_material;
        }
        else if (gameObject.name == "sigmoid_colon_right")
        {
            gameObject.renderer.material = (Material)Resources.Load("Materials/digestive_intestine_mat");
        }
        else
        {
            gameObject.renderer.material = orig_material;
        }
    }

    public void changeTo_transparent()
    {

    }

    public void changeTo_opaque()
    {

    }


}
