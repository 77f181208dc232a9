/*
 * Runs the stage header: stage title, monster picture, animated monster life, turn counter and
 * new-high-score mark. Life changes go through a ValueInterpolator on the same object, which calls
 * OnUpdateValue back as the number animates. Damage, heal, death and new-monster methods play
 * tweens on the monster and chain follow-up steps through small state classes. is_stable marks
 * when the monster is at rest, so random_walk, rescheduled every 5 seconds, can hop it about.
 * MonsterDead clears the texture, and MonsterNew treats a missing texture as the cue to introduce
 * the next monster.
 */
using System;
using Boo.Lang.Runtime;

[Serializable]
public class Header : MenuMonoBehaviour
{
	/// <summary>
	/// Loaded once in Awake and instantiated for each heal particle.
	/// </summary>
	protected UnityEngine.GameObject heal_particle_prefab;
	
	protected UnityEngine.GameObject monster;
	
	protected UITexture monster_texture;
	
	protected UnityEngine.GameObject stage_number;
	
	protected UILabel stage_number_label;
	
	protected UnityEngine.GameObject monster_life;
	
	protected UILabel monster_life_label;
	
	/// <summary>
	/// Must sit on the same GameObject, since it sends OnUpdateValue messages back here.
	/// </summary>
	protected ValueInterpolator value_interpolator;
	
	protected UnityEngine.GameObject monster_turn;
	
	protected UILabel monster_turn_label;
	
	/// <summary>
	/// Starts true so that an update_display for a monster with no turn limit runs the hide path.
	/// </summary>
	protected bool monster_turn_visible;
	
	protected UnityEngine.GameObject mark_monster_turn;
	
	protected UnityEngine.GameObject mark_monster_turn_label;
	
	protected UnityEngine.GameObject high_score;
	
	protected UILabel high_score_label;
	
	protected UnityEngine.GameObject mark_new_high_score;
	
	/// <summary>
	/// False while a damage, heal or death animation is under way; random_walk only moves the
	/// monster when this is true.
	/// </summary>
	protected bool is_stable;
	
	/// <summary>
	/// Tilt applied by the last hit. recover swings back from it and resets it to 0, and 0 means
	/// there is nothing to undo.
	/// </summary>
	protected float monster_rotation;
	
	/// <summary>
	/// Life to show after a hit; it must be set before MonsterDamage is called.
	/// </summary>
	public long damagedHp;
	
	/// <summary>
	/// When true, the hit's bounce does not call recover, which leaves the settle-back to
	/// MonsterHeal.
	/// </summary>
	public bool damageWillHeal;
	
	public Header()
	{
		this.monster_turn_visible = true;
		this.is_stable = true;
	}
	
	public void Awake()
	{
		Header _this;
		_this = this;
		this.heal_particle_prefab = (UnityEngine.Resources.Load("menu/prefab/UnitParticle") as UnityEngine.GameObject);
		this.monster = _this.GetChild("Monster");
		this.monster_texture = this.monster.GetComponent<UITexture>();
		this.stage_number = _this.GetChild("StageNumber");
		this.stage_number_label = this.stage_number.GetComponent<UILabel>();
		this.monster_life = _this.GetChild("MonsterLife");
		this.monster_life_label = this.monster_life.GetComponent<UILabel>();
		this.value_interpolator = this.GetComponent<ValueInterpolator>();
		this.monster_turn = _this.GetChild("MonsterTurn");
		this.monster_turn_label = this.monster_turn.GetComponent<UILabel>();
		this.mark_monster_turn = _this.GetChild("MarkTurn");
		this.mark_monster_turn_label = _this.GetChild("MarkTurnLabel");
		this.high_score = _this.GetChild("HighScore");
		this.high_score_label = this.high_score.GetComponent<UILabel>();
		this.mark_new_high_score = _this.GetChild("MarkNewHighScore");
		// The new-high-score mark stays hidden until HighScore shows it.
		MenuMonoBehaviour.SetWidgetActive(this.mark_new_high_score, false);
	}
	
	public void Start()
	{
		Header _this;
		_this = this;
		// Order matters. The label shows 0 first, update_display sets the interpolator target to
		// the monster's life, and SyncNow jumps straight to it, so the first value does not count
		// up from 0.
		_this.OnUpdateValue(0);
		_this.update_display(false);
		_this.Update();
		this.value_interpolator.SyncNow();
		// Starts the five-second hop loop.
		_this.start_random_walk();
	}

	public void OnUpdateValue(long val)
	{
		// Formats with thousands separators, e.g. 1234567 shows as 1,234,567.
		this.monster_life_label.text = RuntimeServices.op_Modulus("{0:#,0}", new long[]{val});
	}

	public void Update()
	{
		if ( this.monster_turn_visible )
		{
			this.monster_turn_label.text = "" + Player.monster.turn;
		}
		// Places the mark just right of the printed score at label x minus 160, plus the text
		// width, plus 28. For example, x 0 and width 100 give -32.
		UnityEngine.Vector3 local_position;
		local_position = this.mark_new_high_score.transform.localPosition;
		local_position.x = this.high_score.transform.localPosition.x - 160 + this.high_score_label.printedSize.x + 4 + 24;
		this.mark_new_high_score.transform.localPosition = local_position;
	}
	
	public UnityEngine.Vector3 monsterPosition
	{
		get
		{
			return this.monster.transform.TransformPoint(UnityEngine.Vector3.zero);	
		}
	}
	
	public void MonsterDamage()
	{
		Header _this;
		Header.DamageState state;
		_this = this;
		state = new Header.DamageState();
		this.is_stable = false;
		// Only the interpolator target changes here; the label counts down over the following
		// frames.
		_this.update_monster_hp(this.damagedHp);
		// After 0.2 s, the life label fades over 0.8 s from the hit colour to the end colour that
		// MonsterHeal also uses.
		MenuMonoBehaviour.EaseOutSine(MenuMonoBehaviour.Delay(MenuMonoBehaviour.FromC(MenuMonoBehaviour.TweenC(this.monster_life, 0.8F, MenuMonoBehaviour.RGB(0x032F55)), MenuMonoBehaviour.RGB(0xEA5252)), 0.2F));
		// The resting height is kept so that DamageBounceBack can return the monster to it.
		state.y = this.monster.transform.localPosition.y;
		this.monster_rotation = MenuMonoBehaviour.RandomAbs(6, 30);
		// After 0.1 s the monster jumps 80 to 90 units up in 0.15 s. DamageBounceBack then drops
		// it back over 0.3 s and calls after_damage_bounce.
		MenuMonoBehaviour.AnimateAndThen(MenuMonoBehaviour.EaseOutBack(MenuMonoBehaviour.Delay(MenuMonoBehaviour.TweenY(this.monster, 0.15F, state.y + UnityEngine.Random.Range(80F, 90F)), 0.1F)), true, CompilerGenerated.TweenerCallableAdapter.Adapt(new CompilerGenerated.TweenerCallable(new Header.DamageBounceBack(state, this).Invoke)));
		// At the same time, rotation starts from 0 and tilts to monster_rotation.
		MenuMonoBehaviour.EaseOutBack(MenuMonoBehaviour.Delay(MenuMonoBehaviour.FromR(MenuMonoBehaviour.TweenR(this.monster, 0.15F, this.monster_rotation), 0), 0.1F));
		// A quick squash tween plays, then the scale eases back to 1 over 0.15 s.
		MenuMonoBehaviour.AnimateAndThen(MenuMonoBehaviour.EaseInExpo(MenuMonoBehaviour.TweenS(this.monster, 0.12F, 0.75F, 1.25F)), true, CompilerGenerated.TweenerCallableAdapter.Adapt(new CompilerGenerated.TweenerCallable(delegate()
		{
			return MenuMonoBehaviour.EaseOutExpo(MenuMonoBehaviour.TweenS(this.monster, 0.15F, 1F));
		})));
		SoundEffector.Play("e_bent");
	}
	
	public void MonsterHeal()
	{
		Header _this;
		UnityEngine.Vector3 base_position;
		int count;
		int i;
		_this = this;
		this.is_stable = false;
		// A heal targets the monster's current life rather than damagedHp.
		_this.update_monster_hp();
		MenuMonoBehaviour.EaseOutSine(MenuMonoBehaviour.Delay(MenuMonoBehaviour.FromC(MenuMonoBehaviour.TweenC(this.monster_life, 0.8F, MenuMonoBehaviour.RGB(0x032F55)), MenuMonoBehaviour.RGB(0x3389D4)), 0.2F));
		// Undoes any tilt left by an earlier hit.
		_this.recover();
		base_position = this.monster.transform.localPosition;
		// The float Range is inclusive and the cast truncates, so there are usually 8 to 11
		// particles and rarely 12.
		count = checked((int)UnityEngine.Random.Range(8F, 12F));
		for ( i = 0; i < count; ++i )
		{
			float theta;
			float len;
			float dx;
			float dy;
			UnityEngine.Vector3 position;
			UnityEngine.GameObject go;
			// Angles from 0 to pi keep the sine non-negative, so particles fill a half-disc of
			// radius 150 above a point 40 units below the monster.
			theta = UnityEngine.Random.Range(0F, UnityEngine.Mathf.PI);
			len = UnityEngine.Random.Range(0F, 150F);
			dx = len * UnityEngine.Mathf.Cos(theta);
			dy = len * UnityEngine.Mathf.Sin(theta);
			position = base_position + new UnityEngine.Vector3(dx, -40 + dy, 0);
			go = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.heal_particle_prefab);
			// Parented to the header, so the offset is in the header's local space.
			go.transform.parent = this.transform;
			go.transform.localPosition = position;
			go.GetComponent<UnitParticle>().scale = UnityEngine.Random.Range(0.5f, 1f);
		}
	}
	
	/// <summary>
	/// When the monster is tilted, it dips 5 units, and RecoverSettle returns it to its height in
	/// 0.06 s and sets is_stable. Meanwhile the rotation swings past zero to a third of the tilt
	/// the other way, and RecoverRotation brings it to 0, e.g. 18 goes to -6 and then 0.
	/// </summary>
	public void recover()
	{
		Header.RecoverState state;
		state = new Header.RecoverState();
		// The tilt is copied into the state object because monster_rotation is reset to 0 before
		// the callbacks run.
		state.rotation = this.monster_rotation;
		if ( state.rotation != 0 )
		{
			state.y = this.monster.transform.localPosition.y;
			MenuMonoBehaviour.AnimateAndThen(MenuMonoBehaviour.EaseInSine(MenuMonoBehaviour.TweenY(this.monster, 0.2F, state.y - 5)), true, new CompilerGenerated.Callable(new Header.RecoverSettle(state, this).Invoke));
			this.monster_rotation = 0;
			MenuMonoBehaviour.AnimateAndThen(MenuMonoBehaviour.EaseInSine(MenuMonoBehaviour.FromR(MenuMonoBehaviour.TweenR(this.monster, 0.2F, state.rotation / -3F), state.rotation)), true, CompilerGenerated.TweenerCallableAdapter.Adapt(new CompilerGenerated.TweenerCallable(new Header.RecoverRotation(state, this).Invoke)));
		}
		else
		{
			// With no tilt there is nothing to undo, so the monster is at rest at once.
			this.is_stable = true;
		}
	}
	
	public void MonsterDead(Boo.Lang.Hash cast_params)
	{
		Header _this;
		_this = this;
		this.is_stable = false;
		// The empty texture is what MonsterNew later checks before starting the entrance.
		_this.update_monster_sprite(null);
		SoundEffector.Play("e_dead");
	}
	
	public void MonsterNew(Boo.Lang.Hash cast_params)
	{
		Header _this;
		_this = this;
		this.is_stable = true;
		// A new monster gets an entrance only after a death has cleared the texture; otherwise the
		// call only ends the pause.
		if ( this.monster_texture.mainTexture == null )
		{
			// Player.isPausing stays true for 0.4 s while the monster slides in from x 459 to 139
			// over 0.5 s.
			Player.isPausing = true;
			_this.update_display(true);
			// Resets scale and rotation left over from earlier hits.
			this.monster.transform.localScale = UnityEngine.Vector3.one;
			this.monster.transform.localRotation = UnityEngine.Quaternion.identity;
			MenuMonoBehaviour.EaseOutCubic(MenuMonoBehaviour.FromX(MenuMonoBehaviour.TweenX(this.monster, 0.5F, 139), 459));
			SoundEffector.Play("e_appear");
			this.Invoke("after_new_monster_encountered", 0.4F);
		}
		else
		{
			Player.isPausing = false;
		}
	}
	
	public void after_new_monster_encountered()
	{
		Player.isPausing = false;
	}
	
	public void HighScore()
	{
		// Fades in over 0.1 s and pops from scale 0 to 1 in 0.2 s. Two seconds later it fades out
		// over 0.4 s and is hidden again.
		MenuMonoBehaviour.SetWidgetActive(this.mark_new_high_score, true);
		MenuMonoBehaviour.Animate(MenuMonoBehaviour.TweenA(this.mark_new_high_score, 0.1F, 1F), false);
		MenuMonoBehaviour.AnimateAndThen(MenuMonoBehaviour.EaseOutBack(MenuMonoBehaviour.FromS(MenuMonoBehaviour.TweenS(this.mark_new_high_score, 0.2F, 1F), 0)), true, CompilerGenerated.TweenerCallableAdapter.Adapt(new CompilerGenerated.TweenerCallable(delegate()
		{
			return MenuMonoBehaviour.AnimateAndThen(MenuMonoBehaviour.EaseOutSine(MenuMonoBehaviour.Delay(MenuMonoBehaviour.TweenA(this.mark_new_high_score, 0.4F, 0), 2F)), true, new CompilerGenerated.Callable(delegate()
			{
				MenuMonoBehaviour.SetWidgetActive(this.mark_new_high_score, false);
			}));
		})));
		SoundEffector.Play("hi_score");
	}
	
	public void start_random_walk()
	{
		// Invoke works by name, so random_walk must keep this exact method name.
		this.Invoke("random_walk", 5F);
	}
	
	public void random_walk()
	{
		Header _this;
		float rand_y;
		Header.WalkState state;
		_this = this;
		rand_y = 0;
		state = new Header.WalkState();
		// When the monster is not stable, this round is skipped but the loop is still rescheduled.
		if ( this.is_stable )
		{
			state.dx = MenuMonoBehaviour.RandomAbs(0, 80);
			rand_y = MenuMonoBehaviour.RandomAbs(10, 20);
			// Moves to half the x offset at a shifted height over 0.25 s. WalkBack then lands it
			// at 139 + dx, -49, which makes a small hop around the home position (139, -49).
			MenuMonoBehaviour.AnimateAndThen(MenuMonoBehaviour.EaseInSine(MenuMonoBehaviour.TweenP(this.monster, 0.25F, 139 + state.dx / 2, -49 + rand_y)), true, CompilerGenerated.TweenerCallableAdapter.Adapt(new CompilerGenerated.TweenerCallable(new Header.WalkBack(state, this).Invoke)));
		}
		_this.start_random_walk();
	}
	
	public void update_display(bool animated)
	{
		Header _this;
		Monster m;
		_this = this;
		m = Player.monster;
		// Stage 0 and below show the opening title instead of a stage number and monster name.
		if ( Player.stage > 0 )
		{
			this.stage_number_label.text = I18NModule._("Stage %0 : %1", new object[]{"" + Player.stage, "" + m.localizedName});
		}
		else
		{
			this.stage_number_label.text = I18NModule._("The Beginning of Adventure");
		}
		_this.update_monster_hp();
		_this.update_monster_sprite(m);
		// A positive maxTurn shows the turn counter and its marks, sliding them in from x -451 to
		// -291 (the label from -260 to -100). Otherwise they slide back out and are deactivated as
		// each tween ends.
		if ( m.maxTurn > 0 )
		{
			if ( false == this.monster_turn_visible )
			{
				this.monster_turn_visible = true;
				MenuMonoBehaviour.SetWidgetActive(this.monster_turn, true);
				MenuMonoBehaviour.SetWidgetActive(this.mark_monster_turn, true);
				MenuMonoBehaviour.SetWidgetActive(this.mark_monster_turn_label, true);
				MenuMonoBehaviour.Animate(MenuMonoBehaviour.EaseOutCubic(MenuMonoBehaviour.Delay(MenuMonoBehaviour.FromX(MenuMonoBehaviour.TweenX(this.monster_turn, 0.4F, -291), -451), 0.1F)), animated);
				MenuMonoBehaviour.Animate(MenuMonoBehaviour.EaseOutCubic(MenuMonoBehaviour.Delay(MenuMonoBehaviour.FromX(MenuMonoBehaviour.TweenX(this.mark_monster_turn, 0.4F, -291), -451), 0.1F)), animated);
				MenuMonoBehaviour.Animate(MenuMonoBehaviour.EaseOutCubic(MenuMonoBehaviour.FromX(MenuMonoBehaviour.TweenX(this.mark_monster_turn_label, 0.4F, -100), -260)), animated);
			}
		}
		else
		{
			if ( this.monster_turn_visible )
			{
				this.monster_turn_visible = false;
				MenuMonoBehaviour.AnimateAndThen(MenuMonoBehaviour.EaseInCubic(MenuMonoBehaviour.FromX(MenuMonoBehaviour.TweenX(this.monster_turn, 0.3F, -451), -291)), animated, new CompilerGenerated.Callable(delegate()
				{
					MenuMonoBehaviour.SetWidgetActive(this.monster_turn, false);
				}));
				MenuMonoBehaviour.AnimateAndThen(MenuMonoBehaviour.EaseInCubic(MenuMonoBehaviour.FromX(MenuMonoBehaviour.TweenX(this.mark_monster_turn, 0.3F, -451), -291)), animated, new CompilerGenerated.Callable(delegate()
				{
					MenuMonoBehaviour.SetWidgetActive(this.mark_monster_turn, false);
				}));
				MenuMonoBehaviour.AnimateAndThen(MenuMonoBehaviour.EaseInCubic(MenuMonoBehaviour.Delay(MenuMonoBehaviour.FromX(MenuMonoBehaviour.TweenX(this.mark_monster_turn_label, 0.3F, -260), -100), 0.1F)), animated, new CompilerGenerated.Callable(delegate()
				{
					MenuMonoBehaviour.SetWidgetActive(this.mark_monster_turn_label, false);
				}));
			}
		}
	}
	
	public void update_monster_hp()
	{
		Header _this;
		_this = this;
		_this.update_monster_hp(Player.monster.hp);
	}
	
	public void update_monster_hp(long hp)
	{
		// Only sets the target; the ValueInterpolator animates the label toward it.
		this.value_interpolator.destinationValue = hp;
	}
	
	public void update_monster_sprite(Monster m)
	{
		UnityEngine.Texture texture;
		// A null monster clears the picture, which MonsterNew treats as the cue for an entrance.
		texture = (UnityEngine.Texture)(m == null ? null : MenuMonoBehaviour.LoadCharacterTexture(m.name));
		this.monster_texture.mainTexture = texture;
	}
	
	/// <summary>
	/// These state objects are shared by the chained callbacks below, since each step runs only
	/// after the previous tween ends.
	/// </summary>
	[Serializable]
	internal class DamageState
	{
		internal float y;
		
		public DamageState()
		{
		}
	}
	
	[Serializable]
	internal class RecoverState
	{
		internal float rotation;
		internal float y;
		
		public RecoverState()
		{
		}
	}
	
	[Serializable]
	internal class WalkState
	{
		internal float dx;
		
		public WalkState()
		{
		}
	}
	
	[Serializable]
	internal class DamageBounceBack
	{
		internal Header.DamageState state;
		internal Header owner;

		public DamageBounceBack(Header.DamageState arg0, Header arg1)
		{
			this.state = arg0;
			this.owner = arg1;
		}
		
		public UITweener Invoke()
		{
			return MenuMonoBehaviour.AnimateAndThen(MenuMonoBehaviour.EaseOutSine(MenuMonoBehaviour.Delay(MenuMonoBehaviour.TweenY(this.owner.monster, 0.3F, this.state.y), 0.1F)), true, new CompilerGenerated.Callable(this.owner.after_damage_bounce));
		}
	}
	
	[Serializable]
	internal class RecoverSettle
	{
		internal Header.RecoverState state;
		internal Header owner;

		public RecoverSettle(Header.RecoverState arg0, Header arg1)
		{
			this.state = arg0;
			this.owner = arg1;
		}
		
		public void Invoke()
		{
			MenuMonoBehaviour.EaseOutSine(MenuMonoBehaviour.TweenY(this.owner.monster, 0.06F, this.state.y));
			this.owner.is_stable = true;
		}
	}
	
	[Serializable]
	internal class RecoverRotation
	{
		internal Header.RecoverState state;
		internal Header owner;

		public RecoverRotation(Header.RecoverState arg0, Header arg1)
		{
			this.state = arg0;
			this.owner = arg1;
		}
		
		public UITweener Invoke()
		{
			return MenuMonoBehaviour.EaseOutSine(MenuMonoBehaviour.FromR(MenuMonoBehaviour.TweenR(this.owner.monster, 0.06F, 0), this.state.rotation / -3F));
		}
	}
	
	[Serializable]
	internal class WalkBack
	{
		internal Header.WalkState state;
		internal Header owner;

		public WalkBack(Header.WalkState arg0, Header arg1)
		{
			this.state = arg0;
			this.owner = arg1;
		}
		
		public UITweener Invoke()
		{
			return MenuMonoBehaviour.EaseOutSine(MenuMonoBehaviour.TweenP(this.owner.monster, 0.25F, 139 + this.state.dx, -49));
		}
	}
	
	internal void after_damage_bounce()
	{
		Header _this;
		_this = this;
		// A hit that MonsterHeal will follow leaves recovery to it, so the tilt is undone only
		// once.
		if ( false == this.damageWillHeal )
		{
			_this.recover();
		}
	}
	
	internal void hide_monster_turn()
	{
		MenuMonoBehaviour.SetWidgetActive(this.monster_turn, false);
	}
	
	internal void hide_mark_monster_turn()
	{
		MenuMonoBehaviour.SetWidgetActive(this.mark_monster_turn, false);
	}
	
	internal void hide_mark_monster_turn_label()
	{
		MenuMonoBehaviour.SetWidgetActive(this.mark_monster_turn_label, false);
	}
}
