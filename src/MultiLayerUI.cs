/*
 * Forwards bool toggles to EasyTouch's auto-select and auto-update-picked-object flags, and adds
 * or removes layers 8, 9 and 10 in the 3D pickable layer mask.
 */
using UnityEngine;

public class MultiLayerUI : MonoBehaviour {

	public void SetAutoSelect(bool value)
	{
		HedgehogTeam.EasyTouch.EasyTouch.SetEnableAutoSelect (value);
	}

	public void SetAutoUpdate(bool value)
	{
		HedgehogTeam.EasyTouch.EasyTouch.SetAutoUpdatePickedObject (value);
	}

	public void Layer1( bool value)
	{
		LayerMask layer = HedgehogTeam.EasyTouch.EasyTouch.Get3DPickableLayer();
		if (value) {
			layer |= 1 << 8;
		} else {
			// These two steps compute ~(~layer | bit), which equals layer & ~bit and clears only
			// this layer's bit; mask 257 (layers 0 and 8) becomes 1.
			layer = ~layer;
			layer = ~(layer | (1 << 8));
		}
		HedgehogTeam.EasyTouch.EasyTouch.Set3DPickableLayer (layer);
	}

	public void Layer2( bool value)
	{
		LayerMask layer = HedgehogTeam.EasyTouch.EasyTouch.Get3DPickableLayer();
		if (value) {
			layer |= 1 << 9;
		} else {
			layer = ~layer;
			layer = ~(layer | (1 << 9));
		}
		HedgehogTeam.EasyTouch.EasyTouch.Set3DPickableLayer (layer);
	}

	public void Layer3( bool value)
	{
		LayerMask layer = HedgehogTeam.EasyTouch.EasyTouch.Get3DPickableLayer();
		if (value) {
			layer |= 1 << 10;
		} else {
			layer = ~layer;
			layer = ~(layer | (1 << 10));
		}
		HedgehogTeam.EasyTouch.EasyTouch.Set3DPickableLayer (layer);
	}
}
