/*
 * Pooled explosion effect. Reuse activates it for 0.2 s and Update deactivates it after that time,
 * which frees it. CanUse treats any inactive object as available.
 */
using UnityEngine;

public class RoundExplosion : MonoBehaviour, IPoolable
{
	private float _time;
	
	private float _timeLimit;
	
	private bool _needPlayAnimation;
	
	protected void Update()
	{
		if (gameObject.activeInHierarchy) 
		{
			_time += Time.deltaTime;
			
			if (_time >= _timeLimit)
			{
				Free(gameObject);
			}
		}
	}
	
	public void Reuse(GameObject go)
	{
		// When given a different object, this forwards to that object's own component so that its
		// timer is reset.
		if (gameObject != go)
		{
			go.GetComponent<RoundExplosion>().Reuse(go);
		}
		else
		{
			_time = 0f;
			_timeLimit = 0.2f;
			gameObject.SetActive(true);
			
			// The animation and blast sound play only after EnableAnimation has been called on
			// this instance.
			if (_needPlayAnimation)
			{
				GetComponent<Animator>().SetTrigger("round_blast_explode");
				SoundManager.PlayBlast();
			}
		}
	}
	
	public bool CanUse(GameObject go)
	{
		return !go.activeInHierarchy;
	}
	
	public void Free(GameObject go)
	{
		if (gameObject != go)
		{
			go.GetComponent<RoundExplosion>().Free(go);
		}
		else
		{
			gameObject.SetActive(false);
		}
	}
	
	public void SetColor(int id)
	{
		// Tints the sprite with Color1 of the given ColorSet key.
		GetComponent<SpriteRenderer>().color = ColorSet.GetColor(id).Color1;
	}
	
	public void EnableAnimation()
	{
		_needPlayAnimation = true;
	}
}
