/*
 * Declares an empty serializable type that ILabTest lists as specimen stability values.
 */
using System;

namespace Zalvotor.Laboratory.Classes
{
    [Serializable()]
    public class LabTestSpecimenStability
    {
    }
}
