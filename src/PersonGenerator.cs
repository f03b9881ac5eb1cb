using UnityEngine;

/// <summary>
/// Makes the candidates of the start pack: a random name of the gender, random stats and a few
/// distinct perks.
/// </summary>
public class PersonGenerator : MonoBehaviour
{
    public static PersonGenerator instance;

    [SerializeField] private string[] boyNames = { "Иван", "Алексей", "Дмитрий", "Сергей", "Николай", "Михаил" };
    [SerializeField] private string[] girlNames = { "Анна", "Мария", "Ольга", "Елена", "Наталья", "Татьяна" };
    [SerializeField] private string[] perkNames = { "Антон Чигур", "Повар", "Медик", "Силач", "Бегун", "Механик" };

    private void Awake()
    {
        instance = this;
    }

    public Person GenerateBoy()
    {
        return Generate(Person.Gender.Male, boyNames);
    }

    public Person GenerateGirl()
    {
        return Generate(Person.Gender.Female, girlNames);
    }

    Person Generate(Person.Gender gender, string[] names)
    {
        Person p = new Person();
        p.gender = gender;
        p.personName = names[Random.Range(0, names.Length)];
        // Random.Range with ints excludes the upper bound: stats go from 1 to 10, one or two perks.
        p.durability = Random.Range(1, 11);
        p.strength = Random.Range(1, 11);
        p.speed = Random.Range(1, 11);

        p.perks = new();
        int perksCount = Random.Range(1, 3);
        while (p.perks.Count < perksCount)
        {
            string perk = perkNames[Random.Range(0, perkNames.Length)];
            if (!p.perks.Contains(perk))
            {
                p.perks.Add(perk);
            }
        }
        return p;
    }
}
