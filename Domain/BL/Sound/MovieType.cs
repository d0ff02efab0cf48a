/*
 * Movie identifiers; each FieldName attribute holds the movie's relative mp4 path.
 */
using Core.Attributes;

namespace Domain.BL.Sound
{
    public enum MovieType
    {
        [FieldName("Movie/opmv.mp4")]
        Opening = 0,
        [FieldName("Movie/aloneinapp.mp4")]
        AloneInApp = 1
    }
}
