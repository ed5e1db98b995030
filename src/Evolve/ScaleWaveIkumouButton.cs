namespace Evolve.Util
{
	/// <summary>
	/// The footer's tonic button: a ScaleWaveButton that can be switched off and on.
	/// </summary>
	public class ScaleWaveIkumouButton : ScaleWaveButton
	{
		/// <summary>
		/// interactable = isEnable; the pulse stops while disabled.
		/// </summary>
		public void SetTonicButtonDisable(bool isEnable)
		{
			button.interactable = isEnable;
			if (isEnable) ResumeAnimation();
			else ForceStopAnimation();
		}

		public void SetTonicButtonResume()
		{
			button.interactable = true;
			ResumeAnimation();
		}
	}
}
