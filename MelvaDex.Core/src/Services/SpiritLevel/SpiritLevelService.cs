/*
 * Turns three-axis readings into smoothed roll and pitch angles for a spirit level. Each Calc call
 * pushes one sample per axis into a 20-slot moving window and averages each window. It then
 * subtracts the stored zero positions from the X and Y averages and converts them to degrees with
 * atan2. The angles are clamped to ±51 and kept at their previous value unless they move by more
 * than 0.05. Zero positions are saved to preferences from the current window averages, and 0
 * stands for unset. The flat and horizontal checks compare the Z average, or the newest Z sample,
 * against two fixed thresholds.
 */
using System;
using System.Linq;
using MelvaDex.Core.Services.Preferences;

namespace MelvaDex.Core.Services.SpiritLevel
{
    public class SpiritLevelService : ISpiritLevelService
    {
        /// <summary>
        /// Window size per axis. Slots start at 0, so until 20 Calc calls have run the averages are
        /// pulled toward 0: one sample of 1 averages to 0.05.
        /// </summary>
        private readonly int smoothArrayLength;
        private float[] smoothX;
        private float[] smoothY;
        private float[] smoothZ;

        private float degreeX;
        private float degreeY;
        private int degreeLimit;

        private float flipToFlatThreshold;
        private float flipToHorizontalThreshold;

        private readonly IPreferencesService preferencesService;

        public SpiritLevelService(IPreferencesService preferencesService)
        {
            this.preferencesService = preferencesService;
            smoothArrayLength = 20;
            smoothX = new float[smoothArrayLength];
            smoothY = new float[smoothArrayLength];
            smoothZ = new float[smoothArrayLength];
            flipToFlatThreshold = 0.99f;
            flipToHorizontalThreshold = 0.55f;
            degreeLimit = 51;
        }

        public void Calc(float valueX, float valueY, float valueZ)
        {
           smoothX = AddValueToArray(smoothX, valueX);
           smoothY = AddValueToArray(smoothY, valueY);
           smoothZ = AddValueToArray(smoothZ, valueZ);
            CalcDegree();
        }

        /// <summary>
        /// Shifts every element one slot left, dropping the oldest, and writes the new value last,
        /// in place; the returned array is the same instance. For example, [1,2,3] with 4 becomes
        /// [2,3,4].
        /// </summary>
        private float[] AddValueToArray(float[] array, float value)
        {
            
            
            for (int i = 1; i < array.Length; i++)
            {
                array[i - 1] = array[i];
            }

            array[array.Length - 1] = value;
            return array;
        }

        private void CalcDegree()
        {
            var avgX = smoothX.Sum() / smoothX.Length;

            var avgY = smoothY.Sum() / smoothY.Length;

            var avgZ = smoothZ.Sum() / smoothZ.Length;

            //zero offset
            var offsetX = avgX - preferencesService.GetZeroPositionX();

            var offsetY = avgY - preferencesService.GetZeroPositionY();
            
            // Only the numerator has the zero position removed; the denominator uses the raw
            // averages of the other two axes. For example, an X offset of 1 with Y 0 and Z 1 gives
            // atan2(1,1), which is 45 degrees. Math.Atan2(0,0) returns 0, so an all-zero window
            // gives 0 degrees.
            var rollD = Math.Atan2(offsetX, Math.Sqrt(Math.Pow(avgY, 2) + Math.Pow(avgZ, 2)));

            var pitchD = Math.Atan2(offsetY, Math.Sqrt(Math.Pow(avgX, 2) + Math.Pow(avgZ, 2)));

            // convert radians into degrees
            var rollDegree = (float)(rollD * 180.0 / Math.PI);
            var pitchDegree = (float)(pitchD * 180.0 / Math.PI);

            // Clamped before smoothing, so degreeX and degreeY stay within [-51, 51]; 60 becomes
            // 51.
            rollDegree = LimitValue(rollDegree);
            pitchDegree = LimitValue(pitchDegree);

            degreeX = SmoothJitter(degreeX, rollDegree);

            degreeY = SmoothJitter(degreeY, pitchDegree);
        }


        private float LimitValue(float degree)
        {
            if (degree > degreeLimit)
            {
                return degreeLimit;
            }
            if (degree < -degreeLimit)
            {
                return -degreeLimit;
            }
            return degree;
        }

        /// <summary>
        /// Keeps the last reported angle unless the new one differs by more than 0.05. For example,
        /// with a last value of 10.00, 10.04 keeps 10.00 and 10.06 is reported. A slow drift is
        /// therefore only reported once it adds up past that step.
        /// </summary>
        private float SmoothJitter(float lastDegree, float newDegree)
        {
            //Remove jitter when smartphone is standing perfectly still. 
            //Small changes means jitter, big changes means real changes. 0.05 is here the offset
            if (Math.Abs(lastDegree - newDegree) > 0.05)
            {
                return newDegree;
            }
            return lastDegree;
        }

        /// <summary>
        /// Stores the current X window average as the zero position that CalcDegree subtracts;
        /// called before 20 samples exist, it stores an average diluted by the zero-filled slots.
        /// </summary>
        public void SetZeroPositionX()
        {
            var zeroPositionX = smoothX.Sum() / smoothX.Length;
            preferencesService.SetZeroPositionX(zeroPositionX);
        }


        public void SetZeroPositionY()
        {
            var zeroPositionY = smoothY.Sum() / smoothY.Length;
            preferencesService.SetZeroPositionY(zeroPositionY);
        }


        /// <summary>
        /// A stored value of exactly 0 counts as unset, so a calibration whose average is exactly 0
        /// also reads as not set.
        /// </summary>
        public bool IsZeroPositionXSet()
        {
            return preferencesService.GetZeroPositionX() != 0f;
        }

        public bool IsZeroPositionYSet()
        {
            return preferencesService.GetZeroPositionY() != 0f;
        }

        public void ClearZeroPositionX()
        {
            preferencesService.SetZeroPositionX(0f);
        }

        public void ClearZeroPositionY()
        {
            preferencesService.SetZeroPositionY(0f);
        }

        /// <summary>
        /// True when the Z average exceeds 0.99. FlipToHorizontal tests the same average below
        /// 0.55, so for averages from 0.55 to 0.99 neither check holds.
        /// </summary>
        public bool FlipToFlat()
        {
            var avgZ = smoothZ.Sum() / smoothZ.Length;
            return avgZ > flipToFlatThreshold;
        }

        public bool FlipToHorizontal()
        {
            var avgZ = smoothZ.Sum() / smoothZ.Length;
            return avgZ < flipToHorizontalThreshold;
        }

        /// <summary>
        /// Looks only at the newest Z sample, not the average, so it gives a meaningful answer
        /// after a single Calc call.
        /// </summary>
        public bool StartWithFlat()
        {
            return smoothZ[smoothZ.Length - 1] > flipToFlatThreshold;
        }


        public float GetDegreeX()
        {
            return degreeX;
        }

        public float GetDegreeY()
        {
            return degreeY;
        }

        public int GetDegreeLimit()
        {
            return degreeLimit;
        }
    }
}
