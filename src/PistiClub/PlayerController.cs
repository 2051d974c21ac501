/*
 * Turns a mouse click on a card into a PlayCardCommand. Each controller listens for the
 * TurnStartEvent of its own player and becomes playable. On the next left click that hits the
 * Cards layer, it publishes the clicked CardView's Data and locks itself again.
 */
using System;
using System.Linq;
using UniRx;
using UnityEngine;

namespace PistiClub
{
    public class PlayCardCommand : PcEvent
    {
        public Card Card { get; set; }
        public PlayerBase Player { get; set; }
    }
    public abstract class ControllerBase
    {
        protected PlayerBase _myPlayer;
        protected bool _isPlayable;
        public virtual void Update()
        {
            
        }
    }
    public class PlayerController : ControllerBase
    {
        public PlayerController(PlayerBase player)
        {
            _isPlayable = false;
            _myPlayer = player;
 
            MessageBus.OnEvent<TurnStartEvent>()
                .Where(evnt => evnt.Player.PlayerID == _myPlayer.PlayerID)
                .Subscribe(evnt =>
            {
                _myPlayer = evnt.Player;
                _isPlayable = true;
            });
        }
        public override void Update()
        {
            if (!_isPlayable)
                return;
            base.Update();
            
            RaycastHit hit;
            // Only colliders on the Cards layer are hit, by a ray from the main camera through the
            // mouse position.
            if (Input.GetMouseButtonDown(0)&&Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity, 1 << LayerMask.NameToLayer("Cards")))
            {
                Debug.Log("Card clicked by " + _myPlayer.PlayerID);
                var card = hit.transform.GetComponent<CardView>().Data;
                MessageBus.Publish(new PlayCardCommand() {Player = _myPlayer, Card = card});
                // Cleared after publishing, so this controller sends at most one command until its
                // next TurnStartEvent.
                _isPlayable = false;
            }
        }
    }

}
