namespace QuadeRio
{
    /// <summary>One row of the product or function list: its name and the group it is shown in.</summary>
    public class ProductItem
    {
        public ProductItem(string name, string group)
        {
            Name = name;
            Group = group;
        }

        public ProductItem(ProductItem other)
            : this(other.Name, other.Group)
        {
        }

        public string Name { get; private set; }
        public string Group { get; private set; }
    }
}
