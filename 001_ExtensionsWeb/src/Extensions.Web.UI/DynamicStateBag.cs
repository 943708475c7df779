/*
 * Wraps a StateBag so dynamic member reads and writes map to its items by member name; for
 * example, bag.Title = "x" stores "x" under the key "Title".
 */
namespace Extensions.Web.UI
{
    using System.Dynamic;
    using System.Web.UI;

    /// <summary>Gives dynamic member access (ViewBag.Name) to the items of a <see cref="StateBag"/>.</summary>
    public class DynamicStateBag : DynamicObject
    {
        private readonly StateBag _stateBag;

        public DynamicStateBag(StateBag stateBag)
        {
            _stateBag = stateBag;
        }

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            // A missing key reads as null from the StateBag indexer. Returning true means no
            // member name fails to bind.
            result = _stateBag[binder.Name];
            return true;
        }

        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            _stateBag[binder.Name] = value;
            return true;
        }
    }
}
