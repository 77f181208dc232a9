/*
 * Drives the main puzzle screen. Awake finds the Lightning and UnitLayer children, Start wires the
 * unit layer's click callbacks and creates the puzzle, and Update shows or hides the lightning
 * widget as it is unlocked. A unit info click opens a detail overlay positioned over the tapped
 * cell. A skill click pushes a SkillMenu event that can fall back to the same detail overlay.
 */
using System;
using Boo.Lang.Runtime;

[Serializable]
public class Menu : MenuMonoBehaviour
{
	protected UnityEngine.GameObject lightning;
	
	protected bool lightning_active;
	
	protected UnityEngine.GameObject unit_layer;
	
	protected UnitLayer unit_layer_component;
	
	protected Unit skill_unit;
	
	protected int skill_position;
	
	public Menu()
	{
		// Starts true so that the first Update hides the widget if lightning is still locked.
		this.lightning_active = true;
	}
	
	public void Awake()
	{
		Menu _this;
		_this = this;
		this.lightning = _this.GetChild("Lightning");
		this.unit_layer = _this.GetChild("UnitLayer");
	}
	
	public void OnApplicationPause(bool paused)
	{
		// Logs a play only on resume, only once master data exists, and not while a purchase
		// transaction is pending.
		if ( false == paused && GameEnv.master != null && false == MenuMonoBehaviour.GetInAppPurchase().hasTransaction )
		{
			MenuMonoBehaviour.SendPlayLog("play");
		}
	}
	
	public void Start()
	{
		this.unit_layer_component = this.unit_layer.GetComponent<UnitLayer>();
		this.unit_layer_component.unitInfoClickHandler = new CompilerGenerated.UnitCallable(this.unit_info_click_handler);
		this.unit_layer_component.unitSkillClickHandler = new CompilerGenerated.UnitCallable(this.unit_skill_click_handler);
		// Puzzle status is initialised for the current stage before the controller is created.
		PuzzleStatus.Init(Player.stage, 0);
		PuzzleController.Create("collect", 0, 789, 640, 562);
	}
	
	public void Update()
	{
		if ( Player.isLightningUnlocked )
		{
			if ( false == this.lightning_active )
			{
				this.lightning_active = true;
				MenuMonoBehaviour.SetWidgetActive(this.lightning, true);
			}
		}
		else
		{
			if ( this.lightning_active )
			{
				this.lightning_active = false;
				MenuMonoBehaviour.SetWidgetActive(this.lightning, false);
			}
		}
	}
	
	public void unit_info_click_handler(int position, Unit u)
	{
		UnityEngine.Vector3 first_position;
		UnitCell cell;
		UnityEngine.Transform cell_image;
		PuzzleUnitDetailOverlay o;
		if ( u != null )
		{
			cell = this.unit_layer_component.cellAt(position);
			cell_image = cell.gameObject.transform.Find("UnitImage").transform;
			first_position = cell_image.TransformPoint(UnityEngine.Vector3.zero);
			// Converts the cell image's world position into this menu's local space and lifts it
			// 72 units, giving the overlay its starting point.
			first_position = this.transform.InverseTransformPoint(first_position) + new UnityEngine.Vector3(0, 72, 0);
			o = MenuMonoBehaviour.PresentPuzzleOverlay<PuzzleUnitDetailOverlay>(CompilerGenerated.OverlaySetupCallableAdapter.Adapt(new CompilerGenerated.OverlaySetupCallable(delegate(PuzzleUnitDetailOverlay overlay)
			{
				return overlay.Unit(u).Index(position).Master(u.master).FirstPosition(first_position);
			})));
			// When the overlay removes the unit, the layer is told which slot to clear.
			o.removeHandler = new CompilerGenerated.OverlayCallable(this.unit_remove_handler);
		}
	}
	
	public void unit_remove_handler(PuzzleUnitDetailOverlay o)
	{
		this.unit_layer_component.NotifyUnitRemoved(o.index);
	}
	
	public void unit_skill_click_handler(int position, Unit u)
	{
		if ( u != null )
		{
			CompilerGenerated.Callable handler;
			// Lets the skill menu open the same detail overlay for this unit and slot.
			handler = delegate()
			{
				this.unit_info_click_handler(position, u);
			};
			Boo.Lang.Hash event_params;
			event_params = new Boo.Lang.Hash();
			event_params.Add("name", "SkillMenu");
			event_params.Add("unit", u);
			event_params.Add("slot", position);
			event_params.Add("lightning", u.master.skillCost);
			event_params.Add("info", handler);
			PuzzleEvent.Push(event_params);
		}
	}
}
