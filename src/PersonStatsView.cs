/*
 * Fills a panel of UI texts and images from one Person: name, stats, a gender icon with a matching
 * head picture, and a comma-separated perk line.
 */
using UnityEngine;
using UnityEngine.UI;

public class PersonStatsView : MonoBehaviour
{
    [SerializeField] private Text nameText;
    [SerializeField] private Image genderImage;
    [SerializeField] private Text durabilityText;
    [SerializeField] private Text strengthText;
    [SerializeField] private Text speedText;
    [SerializeField] private Text perksText;
    [SerializeField] private Image head;
    [SerializeField] private Sprite boyGender;
    [SerializeField] private Sprite boyHead;
    [SerializeField] private Sprite girlGender;
    [SerializeField] private Sprite girlHead;

    /// <summary>
    /// Overwrites every field on each call, so the same view can be reused for different people.
    /// </summary>
    public void SetPersonUI(Person p)
    {
        nameText.text = p.personName;
        // Any gender other than Male gets the girl sprites.
        if (p.gender == Person.Gender.Male)
        {
            genderImage.sprite = boyGender;
            head.sprite = boyHead;
        }
        else
        {
            genderImage.sprite = girlGender;
            head.sprite = girlHead;
        }

        durabilityText.text = p.durability.ToString();
        strengthText.text = p.strength.ToString();
        speedText.text = p.speed.ToString();
        // Joins perks with ", " and no trailing separator: two perks A and B give "A, B", and no
        // perks give an empty text.
        string perksStr = "";
        for (int i = 0; i < p.perks.Count; i++)
        {
            if (i == 0)
            {
                perksStr += p.perks[i];
            }
            else
            {
                perksStr = perksStr + ", " + p.perks[i];
            }
        }
        perksText.text = perksStr;
    }
}
