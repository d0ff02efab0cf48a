using Core.Attributes;

namespace Domain.BL.Sound
{
    public enum MovieType
    {
        [FieldName("Movie/opmv.mp4")]
        Opening = 0
    }
}
