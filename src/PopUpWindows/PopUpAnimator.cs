namespace PopUpWindows {
	public class PopUpAnimator {
		// The side a popup comes in from.
		public enum Direction {
			FromUp
		}
	}
}
