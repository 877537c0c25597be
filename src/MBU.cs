/*
 * Holds the text for one anatomy unit (name, description, curiosity) and up to two scene
 * GameObjects that represent it. setGO fills the first slot and then the second, and b_double
 * records that the second slot is in use. The hide, show, select and deselect methods act on the
 * first object and, when b_double is set, on the second as well. Selecting swaps in a shared
 * selected material and reapplies a normal map, taken either from the object's original material
 * or from a texture for the whole system, loaded by path.
 */
using UnityEngine;
using System;

public class MBU { 
		/* ATTRIBUTES */
		public GameObject MBU_GO;
		public GameObject MBU_GO2;

		public MBU MBU_Parent;

		public string name = string.Empty;
		public string description = string.Empty;
		public string curiosity = string.Empty;

		public bool b_double;

		/* Useful to change ordinary material to select material */
		public AnatomySharedData.TYPE_SYSTEM system_type;

		/* CONSTRUCTORS */
		public MBU(string _name, string _description, string _curiosity, AnatomySharedData.TYPE_SYSTEM _system_type) { 
				name = _name;

				// A description that contains the marker "#!#" is stored as empty, so printInfo
				// skips it; the curiosity below follows the same rule.
				if (!_description.Contains("#!#"))
					description = _description;
				else
					description = string.Empty;

				if (!_curiosity.Contains("#!#"))
					curiosity = _curiosity;
				else
					curiosity = string.Empty;

				system_type = _system_type;

				description.ImportantCharactersFormat("00c2d4");
		}

		/* SETTER AND GETTER */
		public void setGO(GameObject _MBU_GO, bool b_exception = false) { 
				// The first call fills MBU_GO; every later call overwrites MBU_GO2 and sets
				// b_double, so a third call replaces the second object. In both cases the object's
				// MBU_ident, if present, is told this MBU owns it.
				if (MBU_GO == null) { 
						MBU_GO = _MBU_GO;

						if (MBU_GO.GetComponent<MBU_ident>())
							MBU_GO.GetComponent<MBU_ident>().setMBU_owner(this);
				} else { 

						MBU_GO2 = _MBU_GO;

						if (MBU_GO2.GetComponent<MBU_ident>())
								MBU_GO2.GetComponent<MBU_ident>().setMBU_owner(this);

						this.b_double = true;
				}
		}

		public void cleanGO() { 
				// Clearing b_double with both slots means the next setGO fills MBU_GO again and
				// the second object is no longer shown, hidden or selected.
				MBU_GO  = null;
				MBU_GO2 = null;
				b_double = false;
		}

		public void updateName(string _name) { 
				name = _name;
		}

		public void updateDescription(string _description) { 
				description = _description;
		}

		public void updateCuriosity(string _curiosity) { 
				curiosity = _curiosity;
		}

		public void setMBU_Parent(MBU _parent) { 
				MBU_Parent = _parent;
		}

		/* METHOD PRINT INFO */
		public void printInfo() { 
				Debug.Log (" name -> " + name);

				if (description != string.Empty)
						Debug.Log (" description -> " + description);

				if (curiosity != string.Empty)
						Debug.Log (" curiosity -> " + curiosity);

				if (MBU_Parent != null)
						Debug.Log (" parent -> " + MBU_Parent.name);
		}

		/* METHODS TO HIDE AN SHOW */
		public void hideGO() { 
				if (MBU_GO != null) { 
						MBU_GO.SetActive(false);
						
						// MBU_GO2 is only assigned by a second setGO, so b_double guards every use
						// of it.
						if (b_double)
								MBU_GO2.SetActive(false);
				} 				
		}

		public void showGO() { 
				if (MBU_GO != null) { 
						MBU_GO.SetActive(true);
						
						if (b_double)
								MBU_GO2.SetActive(true);
				}
		}

		/* METHODS TO SELECTED AND DESELECTED */
		public void selectedGO() { 
				/* Prepare ident of GO */
				MBU_ident MBU_id = MBU_GO.GetComponent<MBU_ident>();

				// Opaque objects get selected_material plus a normal map; transparent ones take
				// the else branch.
				if (!MBU_id.b_is_transparent) { 
						MBU_GO.renderer.material = (Material) Resources.Load("Materials/selected_material");

						Texture t = new Texture();
						try { 
								t = MBU_id.orig_material.GetTexture("_BumpMap");
						} catch (Exception) { 
						}

						// When the original material yields no normal map, a per-system texture is
						// loaded from "textures/<system name>_system_nrm".
						if (t == null) { 
								string nameSystem = AnatomySharedData.getNameSystem(system_type);
								string pathTexureNrm = "textures/" + nameSystem + "_system_nrm";
								t = (Texture) Resources.Load(pathTexureNrm);
						}

						MBU_GO.renderer.material.SetTexture("_BumpMap", t);

						/* IF IT IS DOUBLE OR NOT IF IT IT DOUBLE */
						if (b_double) { 
								MBU_GO2.renderer.material = (Material) Resources.Load("Materials/selected_material");

								/* We prepare the special case of lower colon - INTUP-814 */
								if (this.MBU_GO.name == "sigmoid_colon_left") { 
									string pathTexureNrmColon = "textures/digestive_system_intestine_large_nrm";
									Texture normalIntestine = (Texture) Resources.Load(pathTexureNrmColon);

									MBU_GO2.renderer.material.SetTexture("_BumpMap", normalIntestine);
								} else { 
									MBU_GO2.renderer.material.SetTexture("_BumpMap", t);
								}
						}
				} else { 
						/* TRANSPARENT SETUP SELECTED MATERIAL - OWN NORMAL MAP */
						MBU_GO.renderer.material = (Material) Resources.Load("Materials/selected_material_trans");

						// Only the first object gets a normal map here; the second object just
						// receives the transparent selected material.
						try { 
								MBU_GO.renderer.material.SetTexture("_BumpMap", MBU_id.orig_material.GetTexture("_BumpMap"));
						} catch (Exception) { 
						}
						
						if (b_double) { 
								MBU_GO2.renderer.material = (Material) Resources.Load("Materials/selected_material_trans");
						}
				}
		}

		public void deselectedGO() { 
				if (MBU_GO != null) { 
						// recoverMaterial on each object's MBU_ident restores what selectedGO
						// replaced; any exception from the second object is swallowed.
						MBU_GO.GetComponent<MBU_ident>().recoverMaterial();
						
						if (b_double) { 
								try { 
										MBU_GO2.GetComponent<MBU_ident>().recoverMaterial();
								} catch (Exception) { 
								}
						}
				} 
		}
}
