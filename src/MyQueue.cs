/// <summary>
/// Ring buffer of fixed capacity: start and end wrap back to 0 when they reach len.
/// </summary>
public class MyQueue<T>//队列，头指针出队，尾指针入队。
{
	private T[] arry;//数组
	private int start;//头指针
	private int end;//尾指针
	private int size;//容量
	private int len;//数组长度
	
	public MyQueue(int num)//制定容量
	{
		start = 0;
		end = 0;
		arry = new T[num];
		len = num;
	}
	
	public void push(T x)//入队
	{
		size++;
		arry[end] = x;
		end++;
		if(end == len)
		{
			end = 0;
		}
	}
	
	public void pop()//出队
	{
		size--;
		start++;
		if(start == len)
		{
			start = 0;
		}
	}
	
	public bool isEmpty()//判空
	{
		return size == 0;
	}
	
	/// <summary>
	/// With nothing queued, this returns whatever the start slot holds.
	/// </summary>
	public T top()//头指针
	{
		return arry[start];
	}
};
