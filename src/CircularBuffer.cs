using System;

namespace VELROLIN
{
    /// <summary>
    /// A FIFO of a fixed number of values, filled by the record writer thread and read on the
    /// caller's thread, so every member takes the lock. When it is full, Enqueue drops the oldest
    /// values.
    /// </summary>
    internal class CircularBuffer<T>
    {
        private readonly T[] _buffer;
        private int _head;      //index of the oldest value
        private int _count;

        public CircularBuffer(int capacity)
        {
            _buffer = new T[capacity];
        }

        public void Enqueue(T[] data)
        {
            lock (_buffer)
            {
                foreach (T value in data)
                {
                    if (_count == _buffer.Length)
                    {
                        _head = (_head + 1) % _buffer.Length;
                        _count--;
                    }
                    _buffer[(_head + _count) % _buffer.Length] = value;
                    _count++;
                }
            }
        }

        /// <summary>
        /// Moves up to count of the oldest values into buf.
        /// </summary>
        public void Dequeue(ref T[] buf, int count)
        {
            lock (_buffer)
            {
                int n = Math.Min(Math.Min(count, buf.Length), _count);
                for (int i = 0; i < n; i++)
                {
                    buf[i] = Take();
                }
            }
        }

        /// <summary>
        /// Moves up to count of the oldest values into buf, row by row.
        /// </summary>
        public void Dequeue(ref T[,] buf, int count)
        {
            lock (_buffer)
            {
                int n = Math.Min(Math.Min(count, buf.Length), _count);
                int columns = buf.GetLength(1);
                for (int i = 0; i < n; i++)
                {
                    buf[i / columns, i % columns] = Take();
                }
            }
        }

        public void Clear()
        {
            lock (_buffer)
            {
                _head = 0;
                _count = 0;
            }
        }

        private T Take()
        {
            T value = _buffer[_head];
            _head = (_head + 1) % _buffer.Length;
            _count--;
            return value;
        }
    }
}
