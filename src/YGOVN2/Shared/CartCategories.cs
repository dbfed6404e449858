/*
 * Cart category names; the Display name "Deck" is what deck cart lines store and match against.
 */
using System.ComponentModel.DataAnnotations;

namespace YGOVN2.Shared
{
    public enum CartCategories
    {
        [Display(Name = "Deck")] Deck
    }
}
