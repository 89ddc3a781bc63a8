// Replacement of the sqlite-net attributes that the game's data classes carry. The game's own
// namespace is kept because its CreateFlags.cs already stands in it.
using System;

namespace RoverGo.Infrastructure.DataAccess.SQLite
{
    /// <summary>
    /// Names the table a class is stored in; without it the class name is the table name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class TableAttribute : Attribute
    {
        public TableAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class PrimaryKeyAttribute : Attribute
    {
    }

    /// <summary>
    /// The key is given by SQLite, so it is left out of inserts.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class AutoIncrementAttribute : Attribute
    {
    }

    /// <summary>
    /// The property is not a column.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class IgnoreAttribute : Attribute
    {
    }
}
