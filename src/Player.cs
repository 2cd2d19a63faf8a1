/*
 * Player avatar that moves back and forth across the screen, fires pooled bullets in its color,
 * and ends the round when it dies. A static reference set in Start lets other code reach the
 * player through static methods. Each frame Update runs a Worker, and the movement job queued in
 * Start drives the player's motion.
 */
using UnityEngine;
using System;

public class Player : MonoBehaviour
{
	private static Player _player;
	
	private Worker _w;
	
	private float _speed = 8f;
	
	private Func<bool> _jobMovement;
	
	private bool _moveRight = true;
	
	private ColorSet _colorSet;
	
	private bool _isAlive;
	
	private Action _onDie;
	
	private bool _rotateLeft;
	
	public SpriteRenderer body;
	
	/// <summary>
	/// Returns 0 before any player exists. ColorSet.GetRandomColor never draws key 0, so in that
	/// case no color is excluded.
	/// </summary>
	public static int ColorId
	{
		get
		{
			if (_player != null)
			{
				return _player._colorSet.Id;
			}
			
			return 0;
		}
	}
	
	protected void Awake()
	{
		// Score.Init clears the score subscribers. Unity runs Awake before the Start of objects
		// loaded with the scene, so ScoreIndicator subscribes afterwards.
		Score.Init();
		GameDifficulty.Reset();
		Init();
	}
	
	private void Init()
	{
		_isAlive = true;
		_colorSet = ColorSet.GetRandomColor();
		UpdateColor();
	}
	
	private void UpdateColor()
	{
		// The body shows Color2, while bullets are tinted with Color1 of the same set.
		body.color = _colorSet.Color2;
	}
	
	public static void SetColorSet(int id)
	{
		if (_player != null)
		{
			_player._colorSet = ColorSet.GetColor(id);
			_player.UpdateColor();
		}
	}
	
	protected void Start()
	{
		StartInternal();
	}
	
	private void StartInternal()
	{
		_player = this;
		_w = new Worker();
		CreateJobs();
		StartMovement();
	}
	
	protected void Update()
	{
		_w.Run();
	}
	
	private void CreateJobs()
	{
		// Each frame, x shifts by speed times frame time; at speed 8 and a 0.02 s frame, x moves
		// 0.16. On reaching x ≥ 3 or x ≤ -3, the player reverses direction, mirrors the look
		// child, and re-reads the speed from GameDifficulty, so difficulty changes apply only at
		// the edges.
		_jobMovement = () =>
		{
			if (GameState.IsRunning)
			{
				if (_moveRight)
				{
					transform.position = new Vector3(transform.position.x + (Time.deltaTime * _speed), transform.position.y, transform.position.z);
					if (transform.position.x >= 3f)
					{
						_moveRight = false;
						transform.FindChild("look").localScale = new Vector3(-1, 1, 1);
						UpdateSpeed();
					}
				} 
				else
				{
					transform.position = new Vector3(transform.position.x - (Time.deltaTime * _speed), transform.position.y, transform.position.z);

					if (transform.position.x <= -3f)
					{
						_moveRight = true;
						transform.FindChild("look").localScale = new Vector3(1, 1, 1);
						UpdateSpeed();
					}
				}
				
				// Reports true once the player has died.
				return !_isAlive;
			}
			
			return false;
		};
		
		_onDie = () => { };
	}
	
	private void UpdateSpeed()
	{
		_speed = GameDifficulty.PlayerSpeed;
	}
	
	private void StartMovement()
	{
		_w.AddJob(_jobMovement, _onDie);
	}
	
	private void FireInternal()
	{
		// Toggled on each shot, so consecutive bullets get opposite values passed to SetRotation.
		_rotateLeft = !_rotateLeft;
		
		GetComponent<AudioSource>().Play();
		
		GamePool.Bullets.ReleaseObject(x =>
		{
			x.GetComponent<Bullet>().SetRotation(_rotateLeft);
			x.GetComponent<SpriteRenderer>().color = _colorSet.Color1;
		});
	}
	
	public static void Fire()
	{
		if (_player != null)
		{
			if (_player._isAlive)
			{
				_player.FireInternal();
			}
		}
	}
	
	public static Vector3 GetPosition()
	{
		return _player.transform.position;
	}
	
	public static void Die()
	{
		if (_player != null)
		{
			// The alive check makes every call after the first do nothing. The high score is saved
			// before Block stops any further scoring, and ReloadLevel runs 0.5 s later.
			if (_player._isAlive)
			{
				_player._isAlive = false;
				SoundManager.PlayDie();
				Score.PublishScore();
				Score.Block();
				_player.Invoke("ReloadLevel", 0.5f);
			}
		}
	}
	
	public static bool IsAlive
	{
		get
		{
			if (_player != null)
			{
				return _player._isAlive;
			}
			
			return false;
		}
	}
	
	private void ReloadLevel()
	{
		// Runs in order: the game camera closes, then the result strip is captured into
		// GameSettings.Screenshoot, then the Result screen loads.
		CamGame.Instance.Close(() =>
		{
			Screenshot.Instance.MakeScreenShot(() =>
			{
				ScreenManager.SetScreen(GameScreen.Result);
			});
		});
	}
}
