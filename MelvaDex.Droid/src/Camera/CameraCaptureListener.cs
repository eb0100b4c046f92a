/*
 * Drives the still-capture steps for the scan activity by reading the autofocus and auto-exposure
 * states from each partial and completed capture result. The current step lives in the activity's
 * mState, which this class reads and advances. The activity's precapture and still-capture methods
 * are called when a step is reached, and any mState value not listed here makes Process do
 * nothing.
 */
using System;
using Android.Hardware.Camera2;
using Java.Lang;
using Java.Nio;
using static Android.Resource;
using static Android.Runtime.JNINativeWrapper;
using static Java.Util.Jar.Attributes;


namespace MelvaDex.Droid.Camera
{
	public class CameraCaptureListener : CameraCaptureSession.CaptureCallback
	{
        private const int mStateWaitingLock = 1;
        private const int mStateWaitingPrecapture = 2;
        private const int mStateWaitingNonPrecapture = 3;
        private const int mStateCaptured = 4;

        private readonly Views.Scan.ScanActivity owner;

        public CameraCaptureListener(Views.Scan.ScanActivity owner)
        {
            this.owner = owner ?? throw new ArgumentNullException(nameof(owner));
        }

        public override void OnCaptureCompleted(CameraCaptureSession session, CaptureRequest request, TotalCaptureResult result)
		{
			Process(result);
		}

		public override void OnCaptureProgressed(CameraCaptureSession session, CaptureRequest request, CaptureResult partialResult)
		{
			Process(partialResult);
		}

		private void Process(CaptureResult result)
		{
            switch (owner.mState)
			{
				case mStateWaitingLock:
					{
						// With no autofocus state reported, capture goes ahead at once. With focus
						// locked, focused or not, capture follows if exposure has converged or is
						// unreported; otherwise the precapture sequence starts. Other autofocus
						// states leave mState unchanged until a later result.
						if (result.Get(CaptureResult.ControlAfState) is not Integer afState)
						{
                            owner.mState = mStateCaptured;
                            owner.CaptureStillPicture();
						}
						else if (afState.IntValue() == (int)ControlAFState.FocusedLocked ||
							afState.IntValue() == (int)ControlAFState.NotFocusedLocked)
						{
							if (result.Get(CaptureResult.ControlAeState) is not Integer aeState || aeState.IntValue() == (int)ControlAEState.Converged)
							{
                                owner.mState = mStateCaptured;
                                owner.CaptureStillPicture();
							}
                            else
							{
                                owner.RunPrecaptureSequence();
							}
						}
						break;
					}
				case mStateWaitingPrecapture:
					{
						// Waits until exposure reports precapture or flash-required, or reports
						// nothing, then moves on to wait for precapture to end.
						if (result.Get(CaptureResult.ControlAeState) is not Integer aeState || aeState.IntValue() == (int)ControlAEState.Precapture ||
								aeState.IntValue() == (int)ControlAEState.FlashRequired)
						{
                            owner.mState = mStateWaitingNonPrecapture;
						}
						break;
					}
				case mStateWaitingNonPrecapture:
					{
						// Any exposure state other than precapture, or none at all, ends the wait,
						// so the picture is taken.
						if (result.Get(CaptureResult.ControlAeState) is not Integer aeState || aeState.IntValue() != (int)ControlAEState.Precapture)
						{
                            owner.mState = mStateCaptured;
                            owner.CaptureStillPicture();
						}

						break;
					}
			}
		}
	}
}
