/*
 * What a presenter drives on its view: creature, text, balls and touch.
 */
using UnityEngine;

namespace Hunt {
	public interface IView {
		void InitCreature( Sprite spr );
		void SetCreature( bool isOn );
		void PrintInfo( string text );
		void PrintTotalBall( int value );
		void AllowTouch( bool isTouchable );
	}
}
