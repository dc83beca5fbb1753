/*
 * Plain holder linking an id and model data to its object and controls.
 */
using UnityEngine;

public class ModelObject {
	
	public long id;
	public ModelPlayer Data;
	public GameObject gameObject;
	public MoveControl moveControl;
    public AttackControl attackControl = null;
    public long UnderTime = 0;
}
