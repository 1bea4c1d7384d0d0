/*
 * Plain data record for an author, holding an integer Id and a Name, both settable.
 */
namespace Models
{
    public class Author
    {
        public Author() { }

        public Author(int id, string name)
        {
            Id = id;
            Name = name;
        }

        public int Id { get; set; }
        public string Name { get; set; }
    }
}
