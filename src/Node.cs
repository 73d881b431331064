/// <summary>
/// One node of a CircularLinkedList.
/// </summary>
public class Node<T>
{
    public T Value;
    public Node<T> Next;

    public Node(T value)
    {
        Value = value;
    }
}
