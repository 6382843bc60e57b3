namespace LIN_VIS_Capture_Final_Syllable_1 {
	/// <summary>
	/// The "status" values of the target reticle's animator (CanvasElements.SetTargetState).
	/// </summary>
	public static class TargetState {
		public const int NeutralNoKnob = 0;
		public const int TargettingBlue = 1;
		public const int TargettingGreen = 2;
		public const int TargettingRed = 3;
	}
}
