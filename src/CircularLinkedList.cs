/// <summary>
/// A singly linked list whose last node points back to the head: the ring of spheres.
/// </summary>
public class CircularLinkedList<T>
{
    public Node<T> Head;
    Node<T> tail;

    public void Clear()
    {
        Head = null;
        tail = null;
    }

    public void AddLast(T value)
    {
        Node<T> node = new Node<T>(value);
        if (Head == null)
        {
            Head = node;
        }
        else
        {
            tail.Next = node;
        }
        tail = node;
        tail.Next = Head;
    }
}
