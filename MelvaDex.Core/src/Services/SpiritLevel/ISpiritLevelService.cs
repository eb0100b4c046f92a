/*
 * Calc receives three float axis readings, and GetDegreeX and GetDegreeY report angles; each axis
 * has a zero position that can be set, tested and cleared.
 */
namespace MelvaDex.Core.Services.SpiritLevel
{
    public interface ISpiritLevelService
    {
        void Calc(float valueX, float valueY, float valueZ);

        void SetZeroPositionX();

        void SetZeroPositionY();

        bool IsZeroPositionXSet();

        bool IsZeroPositionYSet();

        void ClearZeroPositionX();

        void ClearZeroPositionY();

        bool FlipToFlat();

        bool FlipToHorizontal();

        bool StartWithFlat();

        float GetDegreeX();

        float GetDegreeY();

        int GetDegreeLimit();
    }
}
