{"data":{"total":"21","landscape_url":{"contents":"h/22.js","nav":""},"list":[
{"title":"Rank 1","type":"1","url":{"contents":"1/detail/1.js","nav":""}},
{"title":"Rank 2","type":"1","url":{"contents":"1/detail/2.js","nav":""}}]}}
