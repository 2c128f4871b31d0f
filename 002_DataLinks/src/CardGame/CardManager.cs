/*
 * Hands out pooled card objects and runs queued card actions one after another on a timer. Cards
 * are cloned from a prefab and kept hidden, so a hidden card counts as free; the pool grows by one
 * when none is free. Actions wait in a list that Update counts down, and a one-shot callback fires
 * when the list empties. The static `cards` field is set in Awake, so the static queue methods
 * depend on Awake having run.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CardGame
{
	public class CardManager : MonoBehaviour 
	{
		/// <summary>
		/// Assigned in Awake; other classes and the static methods reach the manager only through
		/// it.
		/// </summary>
		public static CardManager cards;
		
		public CardInstance poolPrefab;
		
		protected List<CardInstance> cardPool;
		public int poolSize = 0;
		
		public int currentPoolSize{
			get{ return cardPool.Count; }
		}
		
		protected List<CardAction> actionQueue;
		/// <summary>
		/// Seconds left before the front action runs; isExecutingActions reads it.
		/// </summary>
		protected float actionDelay = 0;
		
		protected BaseDelegate queueCallback;

		void Awake()
		{
			cards = this;
			AssembleCardPool();
		}

		void Update()
		{
			CardActionUpdate();
		}
		
		protected void AssembleCardPool()
		{
			cardPool = new List<CardInstance>();
			
			for (int i = 0; i < poolSize; i++)
			{
				AddInstanceToPool();
			}
		}
		
		protected CardInstance AddInstanceToPool()
		{
			GameObject obj = (GameObject)Instantiate(poolPrefab.gameObject, Vector3.zero, Quaternion.identity);
			// Disabled so GetNewCard treats the clone as free.
			obj.SetActive(false);
			
			CardInstance instance = obj.GetComponent<CardInstance>();
			cardPool.Add(instance);
			
			instance.transform.parent = transform;
			
			return instance;
		}
		
		public CardInstance GetNewCard()
		{
			// The first inactive card is reused; if all are active the pool grows, so
			// currentPoolSize can exceed poolSize.
			for (int i = 0; i < cardPool.Count; i++)
			{
				if (!cardPool[i].gameObject.activeSelf)
				{
					cardPool[i].gameObject.SetActive(true);
					return cardPool[i];
				}	
			}
			
			CardInstance newInstance = AddInstanceToPool();
			newInstance.gameObject.SetActive(true);
			return newInstance;
		}
		
		public CardInstance GetCardInPool(int index)
		{
			if (index >= 0 && index < cardPool.Count)
				return cardPool[index];
			
			return null;
		}

		public static void AddActionToQueue(CardAction action)
		{
			if (cards.actionQueue == null)
				cards.actionQueue = new List<CardAction>();
			
			// Only an action entering an empty queue sets the delay; later delays are added as
			// each action reaches the front.
			if (cards.actionQueue.Count == 0)
				cards.actionDelay = action.delay;
			
			cards.actionQueue.Add(action);
		}
		
		public static void SetQueueCallback(BaseDelegate callback)
		{
			cards.queueCallback = callback;
		}
		
		protected void CardActionUpdate()
		{
			if (actionQueue != null && actionQueue.Count > 0)
			{
				actionDelay -= Time.deltaTime;
			
				// The loop can run several actions in one frame, carrying leftover time: delays
				// 0.1 and 0.1 with a 0.25 s frame give -0.15, then -0.05 after the first runs, so
				// both run.
				while (actionDelay <= 0)
				{
					actionQueue[0].ExecuteAction();
					actionQueue.RemoveAt(0);
					if (actionQueue.Count > 0)
					{
						actionDelay += actionQueue[0].delay;
					}
					else
					{
						// Reset so isExecutingActions reports false once the queue is empty.
						actionDelay = 0;
						if (queueCallback != null)
						{
							// Cleared before the call, so the callback fires once per emptied
							// queue and may set the next one.
							BaseDelegate callback = queueCallback;
							queueCallback = null;
							callback();
						}
						break;
					}
				}
			}
		}
		
		public bool isExecutingActions{
			// False for an empty queue or while the front action's delay is zero or less.
			get{ return actionDelay > 0; }
		}
	}
}
