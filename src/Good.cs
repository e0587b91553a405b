/*
 * Holds a shop item's name, price and description. The constructor chosen decides which extra
 * group is set: capacity, days with an inspiration range, or lifetime with inspiration. Fields a
 * constructor does not set keep their defaults of 0 or null.
 */
using UnityEngine;

public class Good
{
    public string goodName;
    public int price;
    public string description;
    public int lifeTime;
    public int inspiration;
    public int spendDays;
    public int minEarnInspiration, maxEarnInspiration;
    public int capacity;
    
    public Good(string goodName, int price, string description)
    {
        this.goodName = goodName;
        this.price = price;
        this.description = description;
    }
    /// <summary>
    /// The only constructor that sets capacity.
    /// </summary>
    public Good(string goodName, int price, string description,int capacity)
    {
        this.goodName = goodName;
        this.price = price;
        this.description = description;
        this.capacity = capacity;
    }
    /// <summary>
    /// Picked over the five-argument form by argument count, so spendDays with a min/max range
    /// needs all six arguments.
    /// </summary>
    public Good(string goodName, int price, string description, int spendDays,int minEarnInspiration,int maxEarnInspiration)
    {
        this.goodName = goodName;
        this.price = price;
        this.description = description;
        this.spendDays = spendDays;
        this.minEarnInspiration = minEarnInspiration;
        this.maxEarnInspiration = maxEarnInspiration;
    }

    /// <summary>
    /// With five arguments, the ints are lifeTime and inspiration, not days and a range.
    /// </summary>
    public Good(string goodName, int price, string description, int lifeTime,int inspiration)
    {
        this.goodName = goodName;
        this.price = price;
        this.description = description;
        this.lifeTime = lifeTime;
        this.inspiration = inspiration;
    }

    void Start()
    {
        
    }

    void Update()
    {

    }
}
